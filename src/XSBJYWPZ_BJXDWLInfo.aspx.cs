/*
 * Edits one record that ties a cable key (model, spec, standard, voltage grade and color) to a
 * material id, and shows that material's name, spec, drawing number and material as read-only
 * fields. The key the record had when loaded is kept in five hidden fields. LoadRecord reads the
 * record by that key on postbacks, and DataLogicValid uses it so the record is not counted as its
 * own duplicate; copy and save reset it. GetWLXX fills the material details whenever a record
 * loads or the material id changes, and validation relies on the blank name it leaves for an
 * unknown id. The maintainer name, id and time are stamped on new, copy and save.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;


namespace BraraRia.CableSalesQuote
{
    public partial class XSBJYWPZ_BJXDWLInfo : SingleCardBase
    {
        private CableQuoteItemEntity entity = new CableQuoteItemEntity();

        public new MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860062;
            UMName = "销售报价业务配置";

            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 400;
            PageWidth = 500;

            /*下面是常规操作*/
            Master.EnableAttachBtn = false;

            if (!IsPostBack)
            {
                InitControls();
            }
            InitPage();
        }

        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                //初始联合键作为查询条件
                string tXLXHID = PageParam.GetRTrimString("XLXSBJXDWL_XLXHID");
                string tXLGGID = PageParam.GetRTrimString("XLXSBJXDWL_XLGGID");
                string tXLBZID = PageParam.GetRTrimString("XLXSBJXDWL_XLBZID");
                string tDYDJID = PageParam.GetRTrimString("XLXSBJXDWL_DYDJID");
                string tXLYSID = PageParam.GetRTrimString("XLXSBJXDWL_XLYSID");
                // A blank key part is passed as a single space, the same placeholder the hidden
                // old-key fields store, so the first load and later postbacks supply the key in
                // one form.
                CurEntity.Param.Add("XLXSBJXDWL_XLXHID", tXLXHID.Equals("") ? " " : tXLXHID);
                CurEntity.Param.Add("XLXSBJXDWL_XLGGID", tXLGGID.Equals("") ? " " : tXLGGID);
                CurEntity.Param.Add("XLXSBJXDWL_XLBZID", tXLBZID.Equals("") ? " " : tXLBZID);
                CurEntity.Param.Add("XLXSBJXDWL_DYDJID", tDYDJID.Equals("") ? " " : tDYDJID);
                CurEntity.Param.Add("XLXSBJXDWL_XLYSID", tXLYSID.Equals("") ? " " : tXLYSID);
            }
            else
            {
                // On postback the key comes from the hidden fields rather than the page
                // parameters. The parameters still hold the key the page was opened with, but a
                // save may have changed it since.
                CurEntity.Param.Add("XLXSBJXDWL_XLXHID", txtOLDXLXHID.Value);
                CurEntity.Param.Add("XLXSBJXDWL_XLGGID", txtOLDXLGGID.Value);
                CurEntity.Param.Add("XLXSBJXDWL_XLBZID", txtOLDXLBZID.Value);
                CurEntity.Param.Add("XLXSBJXDWL_DYDJID", txtOLDDYDJID.Value);
                CurEntity.Param.Add("XLXSBJXDWL_XLYSID", txtOLDXLYSID.Value);
            }
            base.LoadRecord();

            // Once the base class has bound the record, its key becomes the old key that later
            // validation and reloads compare against.
            txtOLDXLXHID.Value = (cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim());
            txtOLDXLGGID.Value = (txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim());
            txtOLDXLBZID.Value = (cbxXLBZID.SelectedValue.Trim().Equals("") ? " " : cbxXLBZID.SelectedValue.Trim());
            txtOLDDYDJID.Value = (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim());
            txtOLDXLYSID.Value = (cbxXLYSID.SelectedValue.Trim().Equals("") ? " " : cbxXLYSID.SelectedValue.Trim());

            // Refreshes the read-only material fields for the material id just loaded.
            GetWLXX();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            // Pre-fills the maintainer fields. BeforeSave overwrites them again at save time.
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            // Clearing the old key means the duplicate check no longer excludes the source
            // record's key, so the copy must differ from it in at least one key part.
            txtOLDXLXHID.Value = "";
            txtOLDXLGGID.Value = "";
            txtOLDXLBZID.Value = "";
            txtOLDDYDJID.Value = "";
            txtOLDXLYSID.Value = "";
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override bool DataLogicValid()
        {
            if (cbxXLXHID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("型号不允许为空！");
                return false;
            }
            // The checks stop at the first failure, so the user sees only one message per save
            // attempt. Voltage grade and color are not required.
            if (txtXLGGID.Text.Trim().Equals(""))
            {
                ShowMessage("规格不允许为空！");
                return false;
            }
            if (cbxXLBZID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("标准不允许为空！");
                return false;
            }
            if (txtWLID.Text.Trim().Equals(""))
            {
                ShowMessage("物料不允许为空！");
                return false;
            }
            // GetWLXX blanks the name when no WL row matches the id, so an empty name here means
            // the entered material id does not exist.
            if (txtWLMC.Text.Trim().Equals(""))
            {
                ShowMessage("物料不存在！");
                return false;
            }
            TDatabase tDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(tDB);
            tSql.Clear();
            // The query finds rows that carry the new key and differ from the old key in at least
            // one part. For example, if a record keyed A/1/S/V/C is saved unchanged, its own row
            // matches the new key but equals the old key in every part, so nothing is returned. If
            // the key is changed to one that another row already holds, that row is returned.
            tSql.Add("select 1 from XLXSBJXDWL where XLXSBJXDWL_XLXHID=:pXLXHID and XLXSBJXDWL_XLGGID=:pXLGGID and XLXSBJXDWL_XLBZID=:pXLBZID and XLXSBJXDWL_DYDJID=:pDYDJID and XLXSBJXDWL_XLYSID=:pXLYSID ");
            tSql.Add(" and (XLXSBJXDWL_XLXHID<>:pOLDXLXHID or XLXSBJXDWL_XLGGID<>:pOLDXLGGID or XLXSBJXDWL_XLBZID<>:pOLDXLBZID or XLXSBJXDWL_DYDJID<>:pOLDDYDJID or XLXSBJXDWL_XLYSID<>:pOLDXLYSID)");
            tSql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            tSql.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
            tSql.ParamByName("pXLBZID").Value = cbxXLBZID.SelectedValue.Trim();
            tSql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
            tSql.ParamByName("pXLYSID").Value = cbxXLYSID.SelectedValue.Trim();
            tSql.ParamByName("pOLDXLXHID").Value = txtOLDXLXHID.Value.Trim();
            tSql.ParamByName("pOLDXLGGID").Value = txtOLDXLGGID.Value.Trim();
            tSql.ParamByName("pOLDXLBZID").Value = txtOLDXLBZID.Value.Trim();
            tSql.ParamByName("pOLDDYDJID").Value = txtOLDDYDJID.Value.Trim();
            tSql.ParamByName("pOLDXLYSID").Value = txtOLDXLYSID.Value.Trim();
            DataSet rDataSet = tDB.OpenDataSet(tSql);
            if (rDataSet.Tables[0].Rows.Count > 0)
            {
                ShowMessage("已存在型号、规格、标准、电压等级、颜色相同的记录，不允许重复登记！");
                return false;
            }
            // This check runs after the duplicate query, so a spec containing "*" is rejected only
            // when no duplicate was found first.
            if (txtXLGGID.Text.Trim().Contains("*"))
            {
                ShowMessage("“*”号必须更改为“×”号，以规范数据！");
                return false;
            }
            return base.DataLogicValid();
        }

        protected override void BeforeSave(TDatabase db, ref bool ActionIsDone)
        {
            // Stamping again here makes the saved maintainer and time those of the user who saves,
            // not those set on new or copy.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            base.BeforeSave(db, ref ActionIsDone);
        }

        protected override void SetControlState()
        {
            base.SetControlState();

            /*常规操作*/
            txtWHR.Enabled = false;
            // The material fields below are filled only by GetWLXX, and the maintainer fields only
            // by the stamping code, so none of them is typed by hand.
            datWHSJ.Enabled = false;

            //以下手动添加
            txtCZ.Enabled = false;
            txtGGXH.Enabled = false;
            txtTH.Enabled = false;
            txtWLMC.Enabled = false;
        }

        protected override void SetComboxItems()
        {
            if (ControlState == TControlState.Browse)
            {
                //先清空，再添加
                cbxXLXHID.ClearItems();
                // In browse mode the model and voltage lists hold just the current value, so a
                // model the edit-mode filters would hide can still be displayed.
                cbxXLXHID.Items.Add(new ListItem(cbxXLXHID.SelectedValue.Trim(), cbxXLXHID.SelectedValue.Trim()));

                cbxXLBZID.ClearItems();
                // Because the condition begins with 1=1 or, every standard is returned; the
                // current id does not narrow the list. Any single quote in the id is doubled
                // before it is embedded.
                TComboBox.SetComboBox("DBERP", cbxXLBZID, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 or XLBZ_XLBZID = '" + cbxXLBZID.SelectedValue.Trim().Replace("'", "''") + "' order by XLBZ_PX,XLBZ_XLBZID", false);

                cbxDYDJID.ClearItems();
                cbxDYDJID.Items.Add(new ListItem(cbxDYDJID.SelectedValue.Trim(), cbxDYDJID.SelectedValue.Trim()));

                cbxXLYSID.ClearItems();
                TComboBox.SetComboBox("DBERP", cbxXLYSID, "select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB where 1=1 or XLYSB_XLYSID= '" + cbxXLYSID.SelectedValue.Trim().Replace("'", "''") + "' order by XLYSB_XSXH,XLYSB_XLYSID", true);
            }
            else
            {
                // In edit mode, models are limited to those whose CPYT equals NNNN after
                // upper-casing and whose TYBZ is not Y. A null CPYT becomes a space and a null
                // TYBZ becomes N, so nulls pass the TYBZ test and fail the CPYT test.
                TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where upper(isnull(XLXHB_CPYT,' ')) ='NNNN' and isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
                TComboBox.SetComboBox("DBERP", cbxXLBZID, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_PX,XLBZ_XLBZID", false);
                // Voltage grades with TYBZ set to Y or a blank id are left out. The distinct
                // keyword removes repeated grade ids.
                TComboBox.SetComboBox("DBERP", cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,' ')<>'Y' and isnull(XLDYDJB_DYDJID,' ')<>' ' order by ID", true);
                TComboBox.SetComboBox("DBERP", cbxXLYSID, "select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB where 1=1 order by XLYSB_XSXH,XLYSB_XLYSID", true);

            }
            base.SetComboxItems();
        }
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // After a save the saved key becomes the old key. The next duplicate check then
            // excludes this record, and the next postback reloads it by this key.
            txtOLDXLXHID.Value = (cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim());
            txtOLDXLGGID.Value = (txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim());
            txtOLDXLBZID.Value = (cbxXLBZID.SelectedValue.Trim().Equals("") ? " " : cbxXLBZID.SelectedValue.Trim());
            txtOLDDYDJID.Value = (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim());
            txtOLDXLYSID.Value = (cbxXLYSID.SelectedValue.Trim().Equals("") ? " " : cbxXLYSID.SelectedValue.Trim());

            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// 弹出编号构成类别代码构造规则，通过!!分号后面填SQL语句实现
        /// </summary>
        /// <param name="ComponentID"></param>
        /// <returns>string</returns>
        protected override string CodeClass(string ComponentID)
        {
            string rValue = base.CodeClass(ComponentID);
            // The id is trimmed and upper-cased before comparison, so "txtWLID" matches.
            if (ComponentID.Trim().ToUpper().Equals("TXTWLID"))
            {
                // Appends the lookup SQL after the "!!" separator, as the method summary
                // describes. The popup then lists material ids as codes and names as messages.
                rValue = rValue + "!!select WL_WLID as CODE, WL_MC as MESSAGE  from WL  order by CODE";
            }
            return rValue;
        }

        /// <summary>
        /// 初始化页面控件
        /// </summary>
        private void InitControls()
        {

        }

        private void GetWLXX()
        {
            TDatabase tDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(tDB);
            tSql.Clear();
            // The lookup matches the trimmed material id exactly, and only the first returned row
            // is used.
            tSql.Add("select WL_WLID,WL_MC,WL_GG,WL_CL,WL_TZ from WL ");
            tSql.Add("where 1=1 and WL_WLID=:pWLID ");
            tSql.ParamByName("pWLID").Value = txtWLID.Text.Trim();
            DataSet rDataSet = tDB.OpenDataSet(tSql);
            if (rDataSet.Tables[0].Rows.Count > 0)
            {
                txtWLMC.Text = rDataSet.Tables[0].Rows[0]["WL_MC"].ToString().Trim();
                txtGGXH.Text = rDataSet.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
                txtTH.Text = rDataSet.Tables[0].Rows[0]["WL_TZ"].ToString().Trim();
                txtCZ.Text = rDataSet.Tables[0].Rows[0]["WL_CL"].ToString().Trim();
            }
            else
            {
                // Clearing the fields stops details of a previous material from remaining after an
                // unknown id, and the blank name makes DataLogicValid reject the save.
                txtWLMC.Text = "";
                txtGGXH.Text = "";
                txtTH.Text = "";
                txtCZ.Text = "";
            }
        }

        /// <summary>
        /// Refreshes the material details whenever the id text changes, so the read-only fields
        /// follow the current id.
        /// </summary>
        protected void txtWLID_OnTextChanged(object sender, EventArgs e)
        {
            GetWLXX();
        }
    }
}

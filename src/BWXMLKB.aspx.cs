/*
 * Backs a single-record maintenance page for cable sales quote materials, overriding the
 * SingleCardBase hooks for new and copied defaults, validation, before and after save, before and
 * after delete, control state and combo lists. LoadRecord snapshots the key and several flags into
 * hidden fields. Validation and the after-save hook compare the live controls with those snapshots
 * to see what changed, then renew them. When the stop flag is newly set, saving rewrites price
 * rows in XLXSCLHQ for the material and in XLXSWLHQ for each item linked through XLXSBJCLWL.
 * Deletion is refused while other tables reference the material, and otherwise needs a Yes answer
 * to a confirmation prompt; a client script registered on prerender filters suggestions for
 * txtHQBDPL from the text loaded into hidHQBDPL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class CableQuoteMaterialPage : SingleCardBase
    {
        /// <summary>
        /// Holds the '$$,'-separated suggestion entries built by LoadHQBDPLGroup; the prerender
        /// script reads its text through its ClientID.
        /// </summary>
        protected TextBox hidHQBDPL;
        protected gtLabel GtLabel1;
        protected gtTextBox txtBJCLID;
        protected gtCheckBox chkQR;
        protected gtLabel GtLabel2;
        /// <summary>
        /// Filled in InitControls with the values "1" and "2"; OnNewRecorder defaults it to "1" and
        /// DataLogicValid restricts "2".
        /// </summary>
        protected gtComboBox cbxBJHQ;
        protected gtCheckBox chkCLHQFD;
        protected gtLabel lblBJCLMC;
        protected gtTextBox txtBJCLMC;
        protected gtLabel lblZZSL;
        protected gtNumTextBox txtZZSL;
        protected gtLabel lblZZSLTag;
        protected gtLabel lblJGYL;
        /// <summary>
        /// The raw-material choice, filled in SetComboxItems; a non-blank value triggers the
        /// VAT-match and one-level checks in DataLogicValid and disables the dependent VAT sync
        /// after save.
        /// </summary>
        protected gtComboBox cbxJGYBJCLID;
        /// <summary>
        /// Gates chkJTZ and chkJLZ, both in SetControlState and in chkBJJZ_CheckedChanged.
        /// </summary>
        protected gtCheckBox chkBJJZ;
        protected gtCheckBox chkJTZ;
        protected gtCheckBox chkJLZ;
        protected gtLabel lblCGY;
        protected gtTextBox txtCGY;
        protected gtLabel lblHQBDPL;
        protected gtTextBox txtHQBDPL;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxZCSC;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxZCSCPZ;
        protected gtLabel GtLabel12;
        protected gtDateTimeTextBox datQYRQ;
        protected gtCheckBox chkTYBZ;
        protected gtLabel GtLabel19;
        protected gtDateTimeTextBox datTYRQ;
        protected gtLabel lblBZ;
        protected gtTextBox txtBZ;
        protected gtLabel lblWHR;
        protected gtTextBox txtWHR;
        protected gtLabel lblWHSJ;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Key of the record last loaded or saved; LoadRecord reloads by it on postbacks, Edit
        /// saves pass it as the old key, and the edit-state name check excludes it.
        /// </summary>
        protected HiddenField txtOldBJCLID;
        /// <summary>
        /// "Y" or "N" snapshot of chkCLHQFD taken at load, read by DataLogicValid and
        /// Master_AfterSaveAction to detect the box being switched off.
        /// </summary>
        protected HiddenField txtOLDCLHQFD;
        protected HiddenField txtOLDZZSL;
        /// <summary>
        /// "Y" or "N" snapshot of the stop flag; the price-row rewrite after save runs only when
        /// this is not "Y" and the box is now checked.
        /// </summary>
        protected HiddenField txtOldTYBZ;
        /// <summary>
        /// Paired with txtWHR: the name is shown, and the ID is set from the same session at the
        /// same points.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// Snapshots of chkJTZ and chkJLZ; a difference at save time sends the linked XLJGCZBLM
        /// pairs to CLQDList.UpdatCLZL.
        /// </summary>
        protected HiddenField txtOLDJTZ;
        protected HiddenField txtOLDJLZ;

        /// <summary>
        /// 页面载入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID, UMName, CurMaster and CurEntity are assigned on every request, first load or
            // postback, before InitPage is called at the end of this method.
            UMID = 100860012;
            UMName = "线缆销售报价材料";

            CurMaster = this.Master;
            CurEntity = entity;

            Master.EnableAttachBtn = false;//附件按钮状态                

            PageHeight = 500;
            PageWidth = 700;

            // LoadHQBDPLGroup and InitControls run only on the first request; on postbacks the
            // page relies on hidHQBDPL and cbxBJHQ keeping the text and items they were given
            // then.
            if (!IsPostBack)
            {
                LoadHQBDPLGroup();

                InitControls();
            }

            InitPage(); //程序初始化
        }
        #region  需要重载的方法
        /// <summary>
        /// 新增初始化
        /// </summary>
        protected override void OnNewRecorder()
        {
            // After base defaults, a new record starts confirmed, with BJHQ "1", VAT 13, start
            // date today, no stop date or flag, and the current user and time as maintainer;
            // txtOldBJCLID is blanked because postback reloads and the edit-state name check read
            // it.
            base.OnNewRecorder();

            chkQR.Checked = true;
            txtOldBJCLID.Value = "";//报价材料编码

            cbxBJHQ.SelectedValue = "1";

            txtZZSL.Value = 13;//增值税率
            datQYRQ.Text = CMISproConvert.ConvertDate(DateTime.Today);//启用日期
            datTYRQ.Text = "";//停用日期
            chkTYBZ.Checked = false;//停用标志
            txtWHR.Text = tSession.UserName; //维护人
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now); //维护时间

            // A CLMC page parameter, when present, pre-fills the material name, right-trimmed by
            // GetRTrimString.
            if (PageParam.ContainsKey("CLMC"))
                txtBJCLMC.Text = PageParam.GetRTrimString("CLMC");
        }
        /// <summary>
        /// 复制初始化
        /// </summary>
        protected override void OnCopyRecorder()
        {
            // Unlike a new record, a copy keeps the copied name, VAT, flags and choices, and only
            // resets the old key, the dates, the stop flag and the maintainer fields; the copied
            // name must still pass the duplicate-name check, which in Copy state matches every
            // record.
            base.OnCopyRecorder();

            txtOldBJCLID.Value = "";//报价材料编码

            datQYRQ.Text = CMISproConvert.ConvertDate(System.DateTime.Today);//启用日期
            datTYRQ.Text = "";//停用日期
            chkTYBZ.Checked = false;//停用标志
            txtWHR.Text = tSession.UserName; //维护人
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now); //维护时间
        }
        /// <summary>
        /// 数据有效性验证
        /// </summary>
        /// <returns></returns>
        protected override bool DataLogicValid()
        {
            string sSQL = "";
            // CLHQFD switched off since load (snapshot "Y", box now unchecked) is refused when any
            // XLXSJGBPZ row's XLXSJGBPZ_BJCLIDS contains this ID as a substring via LIKE '%ID%';
            // when allowed, Master_AfterSaveAction deletes the material's XLXSCLHQFD rows.
            if (!chkCLHQFD.Checked && txtOLDCLHQFD.Value == "Y")
            {
                sSQL = string.Format(" select top 1 XLXSJGBPZ_JGBPZDH from XLXSJGBPZ "
                                   + "  where XLXSJGBPZ_BJCLIDS like '{0}' "
                                    , "%" + txtBJCLID.Text.Trim().Replace("'", "''") + "%"
                                    );
                if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    ShowMessage("此报价材料已经被价格目录配置使用，“材料行情分段”不允许取消勾选！");
                    return false;
                }
            }

            // Name uniqueness: in Browse or Copy state any existing row with the same trimmed name
            // blocks the save; in every other state rows whose ID equals txtOldBJCLID are
            // excluded, so the record does not clash with itself. A blank name skips both checks.
            if (ControlState == TControlState.Browse || ControlState == TControlState.Copy)
            {
                if (!txtBJCLMC.Text.Trim().Equals(""))
                {
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJCL where XLXSBJCL_BJCLMC = '{0}'", txtBJCLMC.Text.Trim().Replace("'", "''"))))
                    {
                        ShowMessage("存在相同材料名称的记录，不允许保存！");
                        return false;
                    }
                }
            }
            else//编辑状态
            {
                if (!txtBJCLMC.Text.Trim().Equals(""))
                {
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJCL where XLXSBJCL_BJCLMC = '{0}' and XLXSBJCL_BJCLID<>'{1}'", txtBJCLMC.Text.Trim().Replace("'", "''"), txtOldBJCLID.Value.Trim().Replace("'", "''"))))
                    {
                        ShowMessage("存在相同材料名称的记录，不允许保存！");
                        return false;
                    }
                }
            }

            //加工料自身需保证增值税与加工原料保持一致
            if (!cbxJGYBJCLID.SelectedValue.Trim().Equals(""))
            {
                // A processed material must carry the same VAT as its raw material: the raw
                // material's XLXSBJCL_ZZSL is read by ID and compared numerically after
                // StrToFloat. For example, raw 13 against 9 here is refused and the message quotes
                // 13. If no row is found for the raw material, the comparison is skipped.
                TDatabase edb = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder esql = new SqlBuilder(edb);
                esql.Clear();
                esql.Add(" select XLXSBJCL_ZZSL from XLXSBJCL where XLXSBJCL_BJCLID = :pBJCLID  ");
                esql.ParamByName("pBJCLID").Value = cbxJGYBJCLID.SelectedValue.Trim();
                DataSet dat = edb.OpenDataSet(esql);
                if (dat.Tables[0].Rows.Count > 0)
                {
                    if (txtZZSL.Value != CMISproConvert.StrToFloat(dat.Tables[0].Rows[0][0].ToString().Trim()))
                    {
                        ShowMessage("加工料的增值税率必须与加工原料【" + dat.Tables[0].Rows[0][0].ToString().Trim() + "】保持一致！");
                        return false;
                    }
                }

                // A material that is already another row's raw material may not take a raw
                // material itself, which keeps the link one level deep; SetComboxItems likewise
                // lists only materials whose XLXSBJCL_JGYBJCLID is null or blank.
                sSQL = string.Format(" select XLXSBJCL_BJCLID from XLXSBJCL "
                                   + "  where XLXSBJCL_JGYBJCLID = '{0}' "
                                    , txtBJCLID.Text.Trim().Replace("'", "''")
                                    );
                if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    ShowMessage("当前报价材料已被当作加工原料使用，不允许设置加工原料！");
                    return false;
                }
            }
            //追加校验加工原料不允许设置为“物料行情”
            if (cbxBJHQ.SelectedValue.Trim().Equals("2"))
            {//加工原料仅有一个行情
                // Choosing BJHQ "2" is refused when another material names this one as its raw
                // material, whatever raw-material choice this record has.
                sSQL = string.Format(" select XLXSBJCL_BJCLID from XLXSBJCL "
                                   + "  where XLXSBJCL_JGYBJCLID = '{0}' "
                                    , txtBJCLID.Text.Trim().Replace("'", "''")
                                    );
                if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    ShowMessage("加工原料仅有一个行情，不允许设置为“2|物料行情”！");
                    return false;
                }
            }

            // With the stop flag checked, three usage checks run on every save, not only when the
            // flag changes. They look for active processed materials using it as raw material (a
            // null stop flag counts as 'N'), active XLXSBJFL rows naming it in either ID column,
            // and any XLXSBJPZ row naming it, whatever that row's own state.
            if (chkTYBZ.Checked)
            {
                sSQL = string.Format(" select XLXSBJCL_BJCLID from XLXSBJCL where XLXSBJCL_JGYBJCLID = '{0}' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ", txtBJCLID.Text.Trim().Replace("'", "''"));
                if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    ShowMessage("当前报价材料已作为加工原料被使用，不允许停用！");
                    return false;
                }

                sSQL = string.Format(" select XLXSBJFL_TBJCLID,XLXSBJFL_LBJCLID from XLXSBJFL where ISNULL(XLXSBJFL_TYBZ,'N') <> 'Y' and ( XLXSBJFL_TBJCLID = '{0}' or XLXSBJFL_LBJCLID = '{0}' ) ", txtBJCLID.Text.Trim().Replace("'", "''"));
                if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    ShowMessage("当前报价材料已被线缆销售报价分类使用为铜铝报价材料，不允许停用！");
                    return false;
                }

                sSQL = string.Format(" select XLXSBJPZ_TBJCLID,XLXSBJPZ_LBJCLID from XLXSBJPZ where ( XLXSBJPZ_TBJCLID = '{0}' or XLXSBJPZ_LBJCLID = '{0}' ) ", txtBJCLID.Text.Trim().Replace("'", "''"));
                if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    ShowMessage("当前报价材料已被销售报价业务配置使用为铜铝报价材料，不允许停用！");
                    return false;
                }
            }

            // Checking BJJZ is refused when XLXSTZYZ has a row whose XLXSTZYZ_BJCLID is this ID.
            if (chkBJJZ.Checked)
            {
                sSQL = string.Format("select top 1 XLXSTZYZ_BJCLID  from XLXSTZYZ where XLXSTZYZ_BJCLID='{0}'",
                                    txtBJCLID.Text.Trim().Replace("'", "''"));
                if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    ShowMessage("当前报价材料已被线缆销售价格表调价因子指定为虚拟报价材料，不允许勾选报价计重！");
                    return false;
                }
            }

            // Base validation is reached only after every check here has passed; each failure
            // above shows its message and returns false at once.
            return base.DataLogicValid();
        }
        /// <summary>
        /// 主控件事件-保存前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Base runs first and its result is returned unchanged at the end, but the maintainer
            // name, ID and time below are refreshed on every save attempt regardless of that
            // result.
            bool bResult = base.Master_BeforeSaveAction(sender, e);

            //维护信息
            txtWHR.Text = tSession.UserName; //维护人
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now); //维护时间

            // In Edit state the key loaded earlier goes to the entity as XLXSBJCL_OLDBJCLID; in
            // any other state a fresh key is generated here, which is why SetControlState keeps
            // txtBJCLID disabled.
            if (ControlState == TControlState.Edit)
            {
                entity.Param.Add("XLXSBJCL_OLDBJCLID", txtOldBJCLID.Value.Trim());
            }
            else
            {
                txtBJCLID.Text = GetNewBJCLID(); //报价材料编码
            }
            return bResult;
        }
        /// <summary>
        /// 装入记录
        /// </summary>
        protected override void LoadRecord()
        {
            // On the first request the key comes from the BJCLID page parameter; on postbacks it
            // comes from txtOldBJCLID.
            if (!IsPostBack)
            {   //第一次进入界面时读取查找界面传过来的参数
                entity.Param.Add("XLXSBJCL_BJCLID", PageParam.GetRTrimString("BJCLID"));
            }
            else
            {   //回发时根据缓存中的主键值进行界面刷新
                entity.Param.Add("XLXSBJCL_BJCLID", txtOldBJCLID.Value.Trim());
            }

            base.LoadRecord();

            //临时变量赋值
            txtOldBJCLID.Value = txtBJCLID.Text.Trim();
            // The snapshots cover the key, VAT as text, and CLHQFD, TYBZ, JTZ and JLZ as "Y" or
            // "N". They must be taken after base.LoadRecord has filled the controls, because later
            // hooks treat any difference from them as a change made since load.
            txtOLDCLHQFD.Value = chkCLHQFD.Checked ? "Y" : "N";
            txtOLDZZSL.Value = txtZZSL.Value.ToString().Trim();
            txtOldTYBZ.Value = chkTYBZ.Checked ? "Y" : "N";
            txtOLDJTZ.Value = chkJTZ.Checked ? "Y" : "N";
            txtOLDJLZ.Value = chkJLZ.Checked ? "Y" : "N";
        }
        /// <summary>
        /// 主控件事件-保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // The key and VAT snapshots are renewed first; the JTZ/JLZ, CLHQFD and TYBZ snapshots
            // are renewed only after the block that needs each old value has compared against it.
            txtOldBJCLID.Value = txtBJCLID.Text.Trim();//报价材料编码
            txtOLDZZSL.Value = txtZZSL.Value.ToString().Trim();

            // If either JTZ or JLZ differs from its snapshot and the key is not blank, each
            // XLJGCZBLM row for this material passes its XLJGCZBLM_JGCZBID and XLJGCZBLM_JGCZBBBID
            // pair to CLQDList.UpdatCLZL, with the shared database and builder. For example, JTZ
            // was "N" and is now checked, so "Y" differs and every linked pair is handed over
            // once.
            string strOLDJTZ = chkJTZ.Checked ? "Y" : "N";
            string strOLDJLZ = chkJLZ.Checked ? "Y" : "N";
            if (!txtBJCLID.Text.Trim().Equals("") && (!strOLDJTZ.Equals(txtOLDJTZ.Value.Trim()) || !strOLDJLZ.Equals(txtOLDJLZ.Value.Trim())))
            {
                TDatabase edb = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder esql = new SqlBuilder(edb);
                esql.Clear();
                esql.Add(@"select XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID
                          from XLJGCZBLM 
                          where XLJGCZBLM_BJCLID=:pBJCLID ");
                esql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                DataSet edat = edb.OpenDataSet(esql);
                if (edat.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < edat.Tables[0].Rows.Count; i++)
                    {
                        string sJGCZBID = edat.Tables[0].Rows[i]["XLJGCZBLM_JGCZBID"].ToString().Trim();
                        string sJGCZBBBID = edat.Tables[0].Rows[i]["XLJGCZBLM_JGCZBBBID"].ToString().Trim();
                        CLQDList.UpdatCLZL(edb, esql, sJGCZBID, sJGCZBBBID);
                    }
                }
            }
            // Renewed only after the comparison above; renewing earlier would make it see no
            // change.
            txtOLDJTZ.Value = chkJTZ.Checked ? "Y" : "N";
            txtOLDJLZ.Value = chkJLZ.Checked ? "Y" : "N";

            string sSQL;
            // Dependents are synced only when this material has no raw material of its own, since
            // validation allows only such materials to serve as raw material. Every XLXSBJCL row
            // naming this ID as raw material with a different VAT gets this VAT. For example, this
            // VAT changes to 9 and two dependents at 13 both become 9, with one message shown.
            if (cbxJGYBJCLID.SelectedValue.Trim().Equals(""))
            {
                sSQL = string.Format(" select XLXSBJCL_BJCLID from XLXSBJCL "
                                   + "  where XLXSBJCL_JGYBJCLID = '{0}' "
                                   + "    and XLXSBJCL_ZZSL <> {1} "
                                    , txtBJCLID.Text.Trim().Replace("'", "''")
                                    , txtZZSL.Value.ToString().Trim()
                                    );
                if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    TDatabase edb = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder esql = new SqlBuilder(edb);
                    esql.Clear();
                    esql.Add(" update XLXSBJCL set XLXSBJCL_ZZSL = :pZZSL where XLXSBJCL_JGYBJCLID = :pJGYBJCLID and XLXSBJCL_ZZSL <> :pZZSL ");
                    esql.ParamByName("pZZSL").Value = txtZZSL.Value;
                    esql.ParamByName("pJGYBJCLID").Value = txtBJCLID.Text.Trim();
                    edb.ExecSQL(esql);
                    ShowMessage("已同步更新对应加工料的增值税率！");
                }
            }

            // CLHQFD switched off since load: all XLXSCLHQFD rows for this material are deleted,
            // and DataLogicValid has already refused this while a price-list configuration still
            // matches the ID.
            if (!chkCLHQFD.Checked && txtOLDCLHQFD.Value == "Y")
            {
                TDatabase edb = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder esql = new SqlBuilder(edb);
                esql.Clear();
                esql.Add("delete from XLXSCLHQFD where XLXSCLHQFD_BJCLID=:pXLXSCLHQFD_BJCLID ");
                esql.ParamByName("pXLXSCLHQFD_BJCLID").Value = txtBJCLID.Text.Trim();
                edb.ExecSQL(esql);
            }
            txtOLDCLHQFD.Value = chkCLHQFD.Checked ? "Y" : "N";

            //修改报价材料的停用日期，将报价材料行情修改为报价材料停用自动更新行情
            if (!txtOldTYBZ.Value.Equals("Y") && chkTYBZ.Checked )
            {
                // Runs only when the stop flag goes from not "Y" at load to checked now. The
                // latest XLXSCLHQ row with price-table key 'ZZZZZZZZ' for this material, taken by
                // start date descending, decides what is written. If there is no such row, nothing
                // is written to XLXSCLHQ, though linked items below are still processed.
                TDatabase edb = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder esql = new SqlBuilder(edb);
                esql.Clear();
                esql.Add(" select XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_BDQK,XLXSCLHQ_HSJG,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ from XLXSCLHQ where XLXSCLHQ_JGBID='ZZZZZZZZ' and XLXSCLHQ_BJCLID = :pBJCLID order by XLXSCLHQ_YXQS desc ");
                esql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                DataSet dats = edb.OpenDataSet(esql);
                if (dats.Tables[0].Rows.Count > 0)
                {//原有行情
                    bool bNew = true;//是否需要新建行情对象
                    DateTime dtYXQS = CMISproConvert.StrToDateTime(dats.Tables[0].Rows[0]["XLXSCLHQ_YXQS"].ToString().Trim());//原有行情有效期始，若停用日期大于原有有效期始则无需处理
                    string strYXQZ = dats.Tables[0].Rows[0]["XLXSCLHQ_YXQZ"].ToString().Trim();//原有行情有效期止，若不为空需加一天与当前日期比较，若小于当前日期则无需处理
                    // bNew turns false, leading straight to an insert, when the latest row starts
                    // after now, or when it has an end date and end plus one day is not after now.
                    // For date-only values, a row ending yesterday gives today at midnight, which
                    // is not after now, so a new row is added; a row ending today stays on the
                    // bNew path.
                    if (DateTime.Compare(dtYXQS, DateTime.Now) > 0)
                    {//若启用日期大于原有有效期始则需要新建行情对象，覆盖行情有效性
                        bNew = false;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(strYXQZ))
                        {
                            DateTime dtYXQZ = CMISproConvert.StrToDateTime(strYXQZ);
                            dtYXQZ = dtYXQZ.AddDays(1);
                            if (DateTime.Compare(dtYXQZ, DateTime.Now) <= 0)
                                bNew = false;
                        }
                    }

                    if (bNew)
                    {
                        // The latest row still covers today. If it started today it is turned into
                        // an open-ended zero-price row in place; otherwise it is closed at
                        // yesterday and a zero-price row starting today is added. The check
                        // compares ToShortDateString text, so time of day is ignored. For example,
                        // a row started ten days ago with no end gets yesterday as its end date.
                        if (dtYXQS.ToShortDateString().Trim().Equals(DateTime.Now.ToShortDateString().Trim()))
                        {//当天新建自动报价材料的情况，将行情修改为无效期
                            string sBDQK = dats.Tables[0].Rows[0]["XLXSCLHQ_BDQK"].ToString().Trim();
                            string sWHR = dats.Tables[0].Rows[0]["XLXSCLHQ_WHR"].ToString().Trim();
                            string sWHSJ = dats.Tables[0].Rows[0]["XLXSCLHQ_WHSJ"].ToString().Trim();
                            string sHSJG = dats.Tables[0].Rows[0]["XLXSCLHQ_HSJG"].ToString().Trim();
                            // The old XLXSCLHQ_WHSJ, XLXSCLHQ_WHR and XLXSCLHQ_HSJG values are
                            // passed along with the change text by reference, and whatever
                            // CLHQInfo.AppendChangeRecord leaves in sBDQK is written to
                            // XLXSCLHQ_BDQK by the update below.
                            CLHQInfo.AppendChangeRecord(sWHSJ, sWHR, sHSJG, ref sBDQK);

                            esql.Clear();
                            // The row is matched by price-table key, exact start date and material
                            // ID, so only the latest row read above changes; all price columns are
                            // zeroed and the end date cleared.
                            esql.Add(" update XLXSCLHQ set XLXSCLHQ_YXQZ = null,XLXSCLHQ_HSJG = 0,XLXSCLHQ_WSJG = 0,"
                                   + " XLXSCLHQ_HSJGF = 0,XLXSCLHQ_WSJGF = 0,XLXSCLHQ_HSCGJG = 0,XLXSCLHQ_WSCGJG = 0, "
                                   + " XLXSCLHQ_BZ = '报价材料停用自动更新行情',XLXSCLHQ_BDQK = :pBDQK, XLXSCLHQ_WHRID = :XLXSCLHQ_WHRID, XLXSCLHQ_WHR = :XLXSCLHQ_WHR, XLXSCLHQ_WHSJ = :XLXSCLHQ_WHSJ "
                                   + " where XLXSCLHQ_JGBID='ZZZZZZZZ' and XLXSCLHQ_YXQS=:pRQ and XLXSCLHQ_BJCLID = :pBJCLID ");
                            esql.ParamByName("pBDQK").Value = sBDQK;
                            esql.ParamByName("pRQ").Value = dtYXQS;
                            esql.ParamByName("XLXSCLHQ_WHRID").Value = tSession.UserId;
                            esql.ParamByName("XLXSCLHQ_WHR").Value = tSession.UserName;
                            esql.ParamByName("XLXSCLHQ_WHSJ").Value = System.DateTime.Now;
                            esql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                            edb.ExecSQL(esql);
                        }
                        else
                        {//覆盖当天有效性
                            esql.Clear();
                            esql.Add(" update XLXSCLHQ set XLXSCLHQ_YXQZ = :pYXQZ,XLXSCLHQ_WHRID = :XLXSCLHQ_WHRID, XLXSCLHQ_WHR = :XLXSCLHQ_WHR, XLXSCLHQ_WHSJ = :XLXSCLHQ_WHSJ "
                                   + " where XLXSCLHQ_JGBID='ZZZZZZZZ' and XLXSCLHQ_YXQS=:pRQ and XLXSCLHQ_BJCLID = :pBJCLID ");
                            // The end date is set to yesterday as short-date text, so the closed
                            // row and the new row starting today do not overlap.
                            esql.ParamByName("pYXQZ").Value = DateTime.Now.AddDays(-1).ToShortDateString().Trim();
                            esql.ParamByName("pRQ").Value = dtYXQS;
                            esql.ParamByName("XLXSCLHQ_WHRID").Value = tSession.UserId;
                            esql.ParamByName("XLXSCLHQ_WHR").Value = tSession.UserName;
                            esql.ParamByName("XLXSCLHQ_WHSJ").Value = System.DateTime.Now;
                            esql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                            edb.ExecSQL(esql);

                            esql.Clear();
                            esql.Add(" insert into XLXSCLHQ(  ");
                            esql.Add("  XLXSCLHQ_BJCLID,XLXSCLHQ_JGBID,XLXSCLHQ_YXQS, XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_HSJGF,XLXSCLHQ_WSJGF,XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG,");
                            esql.Add("  XLXSCLHQ_BZ, XLXSCLHQ_WHRID, XLXSCLHQ_WHR, XLXSCLHQ_WHSJ  )");
                            esql.Add(" values(");
                            esql.Add("  :XLXSCLHQ_BJCLID,'ZZZZZZZZ', :XLXSCLHQ_YXQS,0,0,0,0,0,0,");
                            esql.Add("  '报价材料停用自动更新行情', :XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ )");
                            esql.ParamByName("XLXSCLHQ_BJCLID").Value = txtBJCLID.Text.Trim();
                            esql.ParamByName("XLXSCLHQ_YXQS").Value = DateTime.Now.ToShortDateString().Trim();
                            esql.ParamByName("XLXSCLHQ_WHR").Value = tSession.UserName;
                            esql.ParamByName("XLXSCLHQ_WHRID").Value = tSession.UserId;
                            esql.ParamByName("XLXSCLHQ_WHSJ").Value = System.DateTime.Now;
                            edb.ExecSQL(esql);
                        }
                    }
                    else
                    {//原有未来行情
                        // The latest row starts in the future or has already ended: it is left as
                        // it is and a zero-price row starting today is added, so a future row
                        // remains after the new one.
                        esql.Clear();
                        esql.Add(" insert into XLXSCLHQ(  ");
                        esql.Add("  XLXSCLHQ_BJCLID,XLXSCLHQ_JGBID,XLXSCLHQ_YXQS, XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_HSJGF,XLXSCLHQ_WSJGF,XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG,");
                        esql.Add("  XLXSCLHQ_BZ, XLXSCLHQ_WHRID, XLXSCLHQ_WHR, XLXSCLHQ_WHSJ  )");
                        esql.Add(" values(");
                        esql.Add("  :XLXSCLHQ_BJCLID,'ZZZZZZZZ', :XLXSCLHQ_YXQS,0,0,0,0,0,0,");
                        esql.Add("  '报价材料停用自动更新行情', :XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ )");
                        esql.ParamByName("XLXSCLHQ_BJCLID").Value = txtBJCLID.Text.Trim();
                        esql.ParamByName("XLXSCLHQ_YXQS").Value = DateTime.Now.ToShortDateString().Trim();
                        esql.ParamByName("XLXSCLHQ_WHR").Value = tSession.UserName;
                        esql.ParamByName("XLXSCLHQ_WHRID").Value = tSession.UserId;
                        esql.ParamByName("XLXSCLHQ_WHSJ").Value = System.DateTime.Now;
                        edb.ExecSQL(esql);
                    }
                }

                //修改物料的报价材料行情
                esql.Clear();
                // The same decision is repeated for each item linked through XLXSBJCLWL, on its
                // latest XLXSWLHQ row with price-table key ' '. It runs whenever the stop flag was
                // newly set, even when no XLXSCLHQ row existed.
                esql.Add("select XLXSBJCLWL_WLID from XLXSBJCLWL where XLXSBJCLWL_BJCLID = :pBJCLID ");
                esql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                dats.Clear();
                dats = edb.OpenDataSet(esql);
                if (dats.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow datrow in dats.Tables[0].Rows)
                    {
                        string strWLID = datrow["XLXSBJCLWL_WLID"].ToString().Trim();
                        esql.Clear();
                        esql.Add(" select XLXSWLHQ_YXQS,XLXSWLHQ_YXQZ from XLXSWLHQ where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID = :pWLID order by XLXSWLHQ_YXQS desc ");
                        esql.ParamByName("pWLID").Value = strWLID;
                        DataSet datQDZL = edb.OpenDataSet(esql);
                        if (datQDZL.Tables[0].Rows.Count > 0)
                        {//原有行情
                            bool bNew = true;//是否需要新建行情对象
                            DateTime dtYXQS = CMISproConvert.StrToDateTime(datQDZL.Tables[0].Rows[0]["XLXSWLHQ_YXQS"].ToString().Trim());//原有行情有效期始，若停用日期大于原有有效期始则无需处理
                            string strYXQZ = datQDZL.Tables[0].Rows[0]["XLXSWLHQ_YXQZ"].ToString().Trim();//原有行情有效期止，若不为空需加一天与当前日期比较，若小于当前日期则无需处理
                            // Same rules as for XLXSCLHQ: a start after now or an end before today
                            // leads straight to an insert. Unlike the material rows, the same-day
                            // case here writes no change text to a log column.
                            if (DateTime.Compare(dtYXQS, DateTime.Now) > 0)
                            {//若启用日期大于原有有效期始则需要新建行情对象，覆盖行情有效性
                                bNew = false;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(strYXQZ))
                                {
                                    DateTime dtYXQZ = CMISproConvert.StrToDateTime(strYXQZ);
                                    dtYXQZ = dtYXQZ.AddDays(1);
                                    if (DateTime.Compare(dtYXQZ, DateTime.Now) <= 0)
                                        bNew = false;
                                }
                            }

                            if (bNew)
                            {
                                if (dtYXQS.ToShortDateString().Trim().Equals(DateTime.Now.ToShortDateString().Trim()))
                                {//当天新建自动报价材料的情况，将行情修改为无效期
                                    esql.Clear();
                                    esql.Add(" update XLXSWLHQ set XLXSWLHQ_YXQZ = null,XLXSWLHQ_HSJG = 0,XLXSWLHQ_WSJG = 0,XLXSWLHQ_HSJGF = 0,XLXSWLHQ_WSJGF = 0,XLXSWLHQ_HSCGJG = 0,XLXSWLHQ_WSCGJG = 0, "
                                           + " XLXSWLHQ_BZ = '报价材料停用自动更新行情', XLXSWLHQ_WHRID = :XLXSWLHQ_WHRID, XLXSWLHQ_WHR = :XLXSWLHQ_WHR, XLXSWLHQ_WHSJ = :XLXSWLHQ_WHSJ "
                                           + " where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_YXQS=:pRQ and XLXSWLHQ_WLID = :pWLID ");
                                    esql.ParamByName("pRQ").Value = dtYXQS;
                                    esql.ParamByName("XLXSWLHQ_WHRID").Value = tSession.UserId;
                                    esql.ParamByName("XLXSWLHQ_WHR").Value = tSession.UserName;
                                    esql.ParamByName("XLXSWLHQ_WHSJ").Value = System.DateTime.Now;
                                    esql.ParamByName("pWLID").Value = strWLID;
                                    edb.ExecSQL(esql);
                                }
                                else
                                {//覆盖当天有效性
                                    esql.Clear();
                                    esql.Add(" update XLXSWLHQ set XLXSWLHQ_YXQZ = :pYXQZ ,XLXSWLHQ_WHRID = :XLXSWLHQ_WHRID, XLXSWLHQ_WHR = :XLXSWLHQ_WHR, XLXSWLHQ_WHSJ = :XLXSWLHQ_WHSJ "
                                           + " where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_YXQS=:pRQ and XLXSWLHQ_WLID = :pWLID ");
                                    esql.ParamByName("pYXQZ").Value = DateTime.Now.AddDays(-1).ToShortDateString().Trim();
                                    esql.ParamByName("pRQ").Value = dtYXQS;
                                    esql.ParamByName("XLXSWLHQ_WHRID").Value = tSession.UserId;
                                    esql.ParamByName("XLXSWLHQ_WHR").Value = tSession.UserName;
                                    esql.ParamByName("XLXSWLHQ_WHSJ").Value = System.DateTime.Now;
                                    esql.ParamByName("pWLID").Value = strWLID;
                                    edb.ExecSQL(esql);

                                    esql.Clear();
                                    esql.Add(" insert into XLXSWLHQ(  ");
                                    esql.Add("  XLXSWLHQ_WLID,XLXSWLHQ_JGBID,XLXSWLHQ_YXQS, XLXSWLHQ_WSJG,XLXSWLHQ_HSJG,XLXSWLHQ_HSJGF,XLXSWLHQ_WSJGF,XLXSWLHQ_WSCGJG,XLXSWLHQ_HSCGJG,");
                                    esql.Add("  XLXSWLHQ_BZ, XLXSWLHQ_WHRID, XLXSWLHQ_WHR, XLXSWLHQ_WHSJ  )");
                                    esql.Add(" values(");
                                    esql.Add("  :XLXSWLHQ_WLID,' ', :XLXSWLHQ_YXQS,0,0,0,0,0,0,");
                                    esql.Add("  '报价材料停用自动更新行情', :XLXSWLHQ_WHRID, :XLXSWLHQ_WHR, :XLXSWLHQ_WHSJ )");
                                    esql.ParamByName("XLXSWLHQ_WLID").Value = strWLID;
                                    esql.ParamByName("XLXSWLHQ_YXQS").Value = DateTime.Now.ToShortDateString().Trim();
                                    esql.ParamByName("XLXSWLHQ_WHR").Value = tSession.UserName;
                                    esql.ParamByName("XLXSWLHQ_WHRID").Value = tSession.UserId;
                                    esql.ParamByName("XLXSWLHQ_WHSJ").Value = System.DateTime.Now;
                                    edb.ExecSQL(esql);
                                }
                            }
                            else
                            {//原有未来行情
                                esql.Clear();
                                esql.Add(" insert into XLXSWLHQ(  ");
                                esql.Add("  XLXSWLHQ_WLID,XLXSWLHQ_JGBID,XLXSWLHQ_YXQS, XLXSWLHQ_WSJG,XLXSWLHQ_HSJG,XLXSWLHQ_HSJGF,XLXSWLHQ_WSJGF,XLXSWLHQ_WSCGJG,XLXSWLHQ_HSCGJG,");
                                esql.Add("  XLXSWLHQ_BZ, XLXSWLHQ_WHRID, XLXSWLHQ_WHR, XLXSWLHQ_WHSJ  )");
                                esql.Add(" values(");
                                esql.Add("  :XLXSWLHQ_WLID,' ', :XLXSWLHQ_YXQS,0,0,0,0,0,0,");
                                esql.Add("  '报价材料停用自动更新行情', :XLXSWLHQ_WHRID, :XLXSWLHQ_WHR, :XLXSWLHQ_WHSJ )");
                                esql.ParamByName("XLXSWLHQ_WLID").Value = strWLID;
                                esql.ParamByName("XLXSWLHQ_YXQS").Value = DateTime.Now.ToShortDateString().Trim();
                                esql.ParamByName("XLXSWLHQ_WHR").Value = tSession.UserName;
                                esql.ParamByName("XLXSWLHQ_WHRID").Value = tSession.UserId;
                                esql.ParamByName("XLXSWLHQ_WHSJ").Value = System.DateTime.Now;
                                edb.ExecSQL(esql);
                            }
                        }
                    }
                }
            }
            // Renewed only after the price rows are rewritten, so a later save of the same stopped
            // record does not repeat them.
            txtOldTYBZ.Value = chkTYBZ.Checked ? "Y" : "N";

            // When the page was opened with a txtCLID parameter, the saved key is written to the
            // owner control named by that parameter through DialogOperationScript.
            if (PageParam.ContainsKey("txtCLID"))
            {
                DialogOperationScript myScript = new DialogOperationScript(this);
                myScript.SetOwnerControlValue(PageParam.GetRTrimString("txtCLID"), txtBJCLID.Text.Trim());
                myScript.Execute();
            }

            // Base after-save runs last, after all the extra writes above.
            return base.Master_AfterSaveAction(sender, e);
        }
        /// <summary>
        /// 主控件事件-删除前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // Delete checks run in a fixed order and stop at the first hit: use as another
            // material's raw material, XLJGCZBLM rows, linked XLXSBJCLWL items, XLXSJGBYZZ2 values
            // whose factor has XLXSTZYZ_MXBH 'JZJ', a LIKE match in XLXSJGBPZ_BJCLIDS, then
            // XLXSBJFLBJRHQCL references.
            string sSQL = string.Format(" select XLXSBJCL_BJCLID from XLXSBJCL "
                                        + "  where XLXSBJCL_JGYBJCLID = '{0}' "
                                        , txtBJCLID.Text.Trim().Replace("'", "''")
                                        );
            if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
            {
                ShowMessage(string.Format("报价材料【{0}】已被当作加工原料使用，不允许删除！", txtBJCLID.Text.Trim()));
                return false;
            }

            string sErrMsg = "";
            TDatabase edb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder esql = new SqlBuilder(edb);
            esql.Clear();
            // Each XLJGCZBLM row is joined to its XLJGCZBML header on both ID and XLJGCZBBBID so
            // the header name can be listed; only rows with a matching header are listed.
            esql.Add(@"   select XLJGCZBLM_JGCZBID,XLJGCZBML_JGCZBMC,   ");
            esql.Add(@"        XLJGCZBLM_JGCZBBBID AS XLJGCZBLM_JGCZBBBID,  ");
            esql.Add(@"       XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC ");
            esql.Add(@"       from XLJGCZBLM,XLJGCZBML ");
            esql.Add(@"           where XLJGCZBLM_JGCZBID=XLJGCZBML_JGCZBID");
            esql.Add(@"       and XLJGCZBML_JGCZBBBID = XLJGCZBLM_JGCZBBBID ");
            esql.Add(@"       and XLJGCZBLM_BJCLID=:pBJCLID ");
            esql.Add(@"   order by XLJGCZBLM_JGCZBID ");
            esql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
            DataSet dat = edb.OpenDataSet(esql);
            if (dat.Tables[0].Rows.Count > 0)
            {
                sErrMsg = @"报价材料涉及如下尺重表，不允许删除：" + "\r\n";
                for (int i = 0; i < dat.Tables[0].Rows.Count; i++)
                {
                    // Each row adds one line of its trimmed columns joined by '|': a row A, B, C,
                    // D, E adds "A|B|C|D|E" and a line break, and the whole list is shown in one
                    // message.
                    sErrMsg = sErrMsg + dat.Tables[0].Rows[i][0].ToString().Trim() + "|" + dat.Tables[0].Rows[i][1].ToString().Trim() + "|" + dat.Tables[0].Rows[i][2].ToString().Trim() + "|" + dat.Tables[0].Rows[i][3].ToString().Trim() + "|" + dat.Tables[0].Rows[i][4].ToString().Trim() + "\r\n";
                }
                ShowMessage(sErrMsg);
                return false;
            }
            dat.Clear();

            //报价材料维护页面提示报价材料物料存在时不允许删除
            esql.Clear();
            esql.Add(@"   select  XLXSBJCLWL_WLID,WL_MC,WL_GG, ");
            esql.Add(@"       WL_TZ,WL_CL  ");
            esql.Add(@"       from XLXSBJCLWL,WL ");
            esql.Add(@"           where XLXSBJCLWL_WLID=WL_WLID");
            esql.Add(@"       and XLXSBJCLWL_BJCLID=:pBJCLID ");
            esql.Add(@"   order by XLXSBJCLWL_WLID ");
            esql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
            dat = edb.OpenDataSet(esql);
            if (dat.Tables[0].Rows.Count > 0)
            {
                sErrMsg = @"报价材料涉及如下报价材料物料，不允许删除：" + "\r\n";
                for (int i = 0; i < dat.Tables[0].Rows.Count; i++)
                {
                    sErrMsg = sErrMsg + dat.Tables[0].Rows[i][0].ToString().Trim() + "|" + dat.Tables[0].Rows[i][1].ToString().Trim() + "|" + dat.Tables[0].Rows[i][2].ToString().Trim() + "|" + dat.Tables[0].Rows[i][3].ToString().Trim() + "|" + dat.Tables[0].Rows[i][4].ToString().Trim() + "\r\n";
                }
                ShowMessage(sErrMsg);
                return false;
            }
            dat.Clear();

            esql.Clear();
            esql.Add(@"   select XLXSJGBYZZ2_JGBID,XLXSJGBYZZ2_CPYT,XLCPYT_CPYTMC,");
            esql.Add(@"       XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_YZID,XLXSTZYZ_YZMC ");
            esql.Add(@"       from XLXSJGBYZZ2,XLCPYT,XLXSTZYZ ");
            esql.Add(@"           where XLXSJGBYZZ2_CPYT=XLCPYT_CPYT ");
            esql.Add(@"        and XLXSJGBYZZ2_YZID=XLXSTZYZ_YZID and XLXSTZYZ_MXBH='JZJ' and XLXSJGBYZZ2_BJCLID=:pBJCLID ");
            esql.Add(@"   order by XLXSJGBYZZ2_JGBID,XLXSJGBYZZ2_CPYT,XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_YZID ");
            esql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
            dat = edb.OpenDataSet(esql);
            if (dat.Tables[0].Rows.Count > 0)
            {
                sErrMsg = @"报价材料涉及如下销售价格表调价因子值设置，不允许删除：" + "\r\n";
                for (int i = 0; i < dat.Tables[0].Rows.Count; i++)
                {
                    sErrMsg = sErrMsg + dat.Tables[0].Rows[i][0].ToString().Trim() + "|" + dat.Tables[0].Rows[i][1].ToString().Trim() + "|" + dat.Tables[0].Rows[i][2].ToString().Trim() + "|" + dat.Tables[0].Rows[i][3].ToString().Trim() + "|" + dat.Tables[0].Rows[i][4].ToString().Trim() + "|" + dat.Tables[0].Rows[i][5].ToString().Trim() + "\r\n";
                }
                ShowMessage(sErrMsg);
                return false;
            }
            dat.Clear();

            esql.Clear();
            esql.Add(@"   select top 1 XLXSJGBPZ_JGBPZDH from XLXSJGBPZ ");
            esql.Add(@"           where XLXSJGBPZ_BJCLIDS like :pBJCLID");
            // Here the LIKE pattern is passed as a parameter with '%' on both sides, giving the
            // same substring match that DataLogicValid uses for CLHQFD.
            esql.ParamByName("pBJCLID").Value = "%" + txtBJCLID.Text.Trim() + "%";
            dat = edb.OpenDataSet(esql);
            if (dat.Tables[0].Rows.Count > 0)
            {
                sErrMsg = @"此报价材料已经被价格目录配置使用，不允许删除！" + "\r\n";
                ShowMessage(sErrMsg);
                return false;
            }
            dat.Clear();

            esql.Clear();
            esql.Add(@"   select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL ");
            esql.Add(@"           where XLXSBJFLBJRHQCL_BJCLID = :pBJCLID");
            esql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
            dat = edb.OpenDataSet(esql);
            if (dat.Tables[0].Rows.Count > 0)
            {
                sErrMsg = @"此报价材料已经被报价分类引用，不允许删除！" + "\r\n";
                ShowMessage(sErrMsg);
                return false;
            }
            dat.Clear();

            // The prompt has Yes/No buttons. An empty answer means none has been given yet, so the
            // prompt is raised and this delete stops. "N" clears the answer and cancels. "Y"
            // clears it and lets the base delete proceed, so the next delete asks again.
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            Confirm.Register("askDelete", "报价材料将删除，包含报价材料行情、材料行情分段，是否继续？");
            if (Confirm.GetValue("askDelete").Trim().Equals(""))
            {
                Confirm.Ask("askDelete");
                return false;
            }
            else if (Confirm.GetValue("askDelete").Trim().Equals("N"))
            {
                Confirm.Clear();
                return false;
            }
            else if (Confirm.GetValue("askDelete").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }

            return base.Master_BeforeDeleteAction(sender, e);
        }
        /// <summary>
        /// 删除时同时删除报价材料行情、材料行情分段
        /// </summary>
        /// <param name="db">连接DB对象</param>
        /// <param name="ActionIsDone">是否执行过了</param>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            //删除报价材料行情、材料行情分段
            db.ExecSQL(string.Format("delete from XLXSCLHQ where XLXSCLHQ_BJCLID ='{0}' ", txtBJCLID.Text.Trim().Replace("'", "''")));
            // The price rows and the XLXSCLHQFD rows of the deleted material are both removed
            // through the db passed in, before base.AfterDelete runs. XLXSWLHQ rows are not
            // touched here; the delete checks have already refused materials that still have
            // linked items.
            db.ExecSQL(string.Format("delete from XLXSCLHQFD where XLXSCLHQFD_BJCLID ='{0}' ", txtBJCLID.Text.Trim().Replace("'", "''")));

            base.AfterDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// 主控件事件-删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // Adds nothing to the base; the extra cleanup happens in AfterDelete.
            return base.Master_AfterDeleteAction(sender, e);
        }
        /// <summary>
        /// 设置控件状态
        /// </summary>
        protected override void SetControlState()
        {
            // After base state is applied, the maintainer fields and the key are always read-only,
            // since Master_BeforeSaveAction generates the key. Outside Browse, JTZ and JLZ are
            // enabled only while BJJZ is checked, matching chkBJJZ_CheckedChanged; in Browse they
            // keep whatever base set.
            base.SetControlState();
            datWHSJ.Enabled = false;
            txtWHR.Enabled = false;//维护人
            txtBJCLID.Enabled = false;
            if (ControlState != TControlState.Browse)
            {
                if (chkBJJZ.Checked)
                {
                    chkJTZ.Enabled = true;
                    chkJLZ.Enabled = true;
                }
                else
                {
                    chkJTZ.Enabled = false;
                    chkJLZ.Enabled = false;
                }
            }
        }
        /// <summary>
        /// 设置下拉框的列表
        /// </summary>
        protected override void SetComboxItems()
        {
            TDatabase edb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder esql = new SqlBuilder(edb);
            DataSet edat = new DataSet();
            int i;

            // In Browse the raw-material list is cleared and refilled with a blank entry plus the
            // selected material, looked up by ID so that its name can be shown.
            if (ControlState == TControlState.Browse)
            {
                esql.Clear();
                esql.Add("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC ");
                esql.Add(" from XLXSBJCL where XLXSBJCL_BJCLID= :pBJCLID");
                esql.ParamByName("pBJCLID").Value = cbxJGYBJCLID.SelectedValue.Trim();
                edat = edb.OpenDataSet(esql);
                cbxJGYBJCLID.ClearItems();
                cbxJGYBJCLID.Items.Add(new ListItem("", ""));
                for (i = 0; i < edat.Tables[0].Rows.Count; i++)
                {
                    cbxJGYBJCLID.Items.Add(new ListItem(edat.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim(),edat.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim()));
                }
            }
            else
            {
                esql.Clear();
                // When editing, candidates are active materials with a non-blank name and no raw
                // material of their own, excluding this record so it cannot pick itself. Other
                // non-Browse states use the same filter without the exclusion, and a blank first
                // entry allows no raw material.
                if (ControlState == TControlState.Edit)//编辑状态
                {
                    esql.Add(" select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC ");
                    esql.Add(" from XLXSBJCL");
                    esql.Add(" where isnull(XLXSBJCL_BJCLMC,' ')<>' ' and isnull(XLXSBJCL_JGYBJCLID,' ')= ' ' and XLXSBJCL_BJCLID <> :pBJCLID and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                    esql.Add(" order by XLXSBJCL_BJCLID");
                    esql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                }
                else
                {
                    esql.Add(" select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC ");
                    esql.Add(" from XLXSBJCL");
                    esql.Add(" where isnull(XLXSBJCL_BJCLMC,' ')<>' ' and isnull(XLXSBJCL_JGYBJCLID,' ')= ' ' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                    esql.Add(" order by XLXSBJCL_BJCLID");
                }
                edat = edb.OpenDataSet(esql);
                cbxJGYBJCLID.Items.Add(new ListItem("", ""));
                for (i = 0; i < edat.Tables[0].Rows.Count; i++)
                {
                    cbxJGYBJCLID.Items.Add(new ListItem(edat.Tables[0].Rows[i][1].ToString().Trim(), edat.Tables[0].Rows[i][0].ToString().Trim()));
                }
            }

            // Reloaded on every call; cbxZCSCPZ is filled from the selected value in
            // OncbxZCSCSelectedChanged.
            cbxZCSC.ClearItems();
            TComboBox.SetComboBox("DBERP", cbxZCSC, " SELECT distinct XLZCSC_ZCSCID,XLZCSC_ZCSCMC FROM XLZCSC order by XLZCSC_ZCSCID ", true);

            base.SetComboxItems();
        }
        #endregion
        /// <summary>
        /// 送到客户端js代码
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            string sScript = "";
            // On key up the script returns if the box is read-only or the key is Tab. Otherwise it
            // splits hidHQBDPL's text on '$$,' and lists the part before '↑' of each entry
            // containing the typed text or its upper-case form, so typing "ab" also matches an
            // entry whose code part holds "AB". Enter hides a single match and Down arrow moves
            // focus into the list. A click copies the chosen text into the box whose id was stored
            // in 'btnSel'.
            string ssss = @"

            function getPos(el,sProp)  
            {
                var iPos = 0; 
                while (el!=null)  
                {
                    iPos+=el['offset' + sProp] 
                    el = el.offsetParent
                } 
                return iPos;
            }  
            //在客户输入框中自动检索            
            function edtKeyUp(el,m)
            {               
                if(document.getElementById('" + this.txtHQBDPL.ClientID + @"').readOnly)
                    return;
                if(event.keyCode == 9)
                    return;
                var sUsers,sRYList,lstBox;
                sUSR= el.value;
                sUsers=document.getElementById('" + this.hidHQBDPL.ClientID + @"').value;
                lstBox=document.getElementById('lstUSR');                
                lstBox.length=0;
                sRYList=sUsers.split('$$,');
                for(var i=0; i<sRYList.length; i++)
                {
                    var sItem,sUSR;
                    sItem=sRYList[i];
                    if((sRYList[i].indexOf(sUSR)>=0) || (sRYList[i].indexOf(sUSR.toUpperCase())>=0))
                    {  var item;
                       item = sItem.split('↑');
                       if (item[0] != '')
                         lstBox.options.add(new Option(item[0]));   
                    }                
                }
                document.getElementById('btnSel').value=el.id;
//                event.keyCode=0; 
                event.returnValue=false;               
                if(lstBox.length==0)
                    m.style.display='none';
                if(lstBox.length==1)
                {
                  if (lstBox.options[0].text =='')
                  {m.style.display='none';
                  }
                  else if (event.keyCode == 13) m.style.display='none';
                       else m.style.display='';
                }
                if(lstBox.length>1)
                {
                    m.style.display='';                  
                }  
                m.style.pixelLeft =getPos(el,'Left');   
                if((event.keyCode==40)&&(idSel.style.display==''))                
                {
                  var lstBox=document.getElementById('lstUSR');
                  lstBox.focus();
                  if(lstBox.length>0)
                    lstBox.selectedIndex=0;
                }
                
            }

            var isin=false;
            function selectme(obj)
            {
                if(!isin||obj)
                {
                    idSel.style.display='none';
                } 
            }
            function lstUSRClick()
            {
                var edtSend
                var lstBox=document.getElementById('lstUSR');
                var ss=lstBox.options[lstBox.selectedIndex].text;
//                event.keyCode=0; 
                event.returnValue=false;          
                edtSend= document.getElementById(document.getElementById('btnSel').value);
                edtSend.value=ss;
                idSel.style.display='none';    
                edtSend.focus();
            }


            /* 以下使窗体点击时selectme(obj)函数被激活： */
            myActivation='selectme(null)';
            if(document.body.onclick)
            {
            eval(document.body.onclick.toString().replace('anonymous()','bodyclick()'));
            document.body.onclick=new Function('bodyclick();'+myActivation);
            }
            else document.body.onclick=new Function(myActivation);

            function cc() 
            { 
             var e = event.srcElement; 
             var r =e.createTextRange(); 
             r.moveStart('character',e.value.length); 
             r.collapse(true); 
             r.select(); 
            } 

            ";
            sScript += ssss;
            // Registered on every request under one key with script tags added, so the functions
            // exist after postbacks too; the script chains any existing body onclick before its
            // own selectme(null) call.
            this.ClientScript.RegisterStartupScript(this.GetType(), "Script_PreRender", sScript, true);
        }
        /// <summary>
        /// Unchecking BJJZ also clears JTZ and JLZ before disabling them, while SetControlState
        /// only disables them. The cleared flags then differ from their snapshots at the next save,
        /// which triggers the UpdatCLZL pass.
        /// </summary>
        protected void chkBJJZ_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBJJZ.Checked)
            {
                chkJTZ.Enabled = true;
                chkJLZ.Enabled = true;
            }
            else
            {
                chkJTZ.Checked = false;
                chkJLZ.Checked = false;
                chkJTZ.Enabled = false;
                chkJLZ.Enabled = false;
            }
        }
        /// <summary>
        /// JTZ and JLZ are kept mutually exclusive: checking one clears the other, and unchecking
        /// leaves the other alone.
        /// </summary>
        protected void chkJTZ_CheckedChanged(object sender, EventArgs e)
        {
            if (chkJTZ.Checked)
            {
                chkJLZ.Checked = false;
            }
        }
        protected void chkJLZ_CheckedChanged(object sender, EventArgs e)
        {
            if (chkJLZ.Checked)
            {
                chkJTZ.Checked = false;
            }
        }
        protected void OncbxZCSCSelectedChanged(object sender, EventArgs e)
        {
            // Rebuilds the list from the distinct non-blank XLZCSC_ZCSCPZ values of the selected
            // XLZCSC_ZCSCID, each used as both text and value. With no selection the '1<>1' filter
            // returns no rows, so the list stays empty.
            cbxZCSCPZ.ClearItems();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT distinct XLZCSC_ZCSCPZ FROM XLZCSC where 1=1 and isnull(XLZCSC_ZCSCPZ, ' ') <> ' '");
            if (!cbxZCSC.SelectedValue.Trim().Equals(""))
                sql.Add(" and XLZCSC_ZCSCID = '" + cbxZCSC.SelectedValue.Trim().Replace("'", "''") + "' ");
            else
                sql.Add(" and 1<> 1 ");
            sql.Add(" order by XLZCSC_ZCSCPZ ");
            DataSet cdat = db.OpenDataSet(sql);
            for (int i = 0; i < cdat.Tables[0].Rows.Count; i++)
            {
                string sValue = cdat.Tables[0].Rows[i]["XLZCSC_ZCSCPZ"].ToString().Trim();

                cbxZCSCPZ.Items.Add(new ListItem(sValue, sValue));
            }
        }
        /// <summary>
        /// 停用标志-选择改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void chkTYBZ_CheckedChanged(object sender, EventArgs e)
        {
            // Only outside Browse: checking the stop flag stamps today as the stop date;
            // unchecking clears the stop date and resets the start date to today. The save-time
            // checks and price-row rewrites depend on the flag, not on these dates.
            if (ControlState != TControlState.Browse)
            {
                if (chkTYBZ.Checked)
                    datTYRQ.Text = CMISproConvert.ConvertDate(System.DateTime.Today);
                else
                {
                    datQYRQ.Text = CMISproConvert.ConvertDate(System.DateTime.Today);
                    datTYRQ.Text = "";
                }
            }
        }
        /// <summary>
        /// 获取唯一编码
        /// </summary>
        /// <returns>唯一编码</returns>
        private string GetNewBJCLID()
        {
            // Takes the largest existing key with this prefix, reads the four characters after the
            // six-character prefix as a number, adds one and left-pads to four digits. For
            // example, BJCL000041 gives "0041", 41, 42 and BJCL000042. With no matching key, max
            // returns NULL, its text is empty, and BJCL000000 is returned.
            string sPrefix = "BJCL00";

            TDatabase edb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder esql = new SqlBuilder(edb);
            esql.Add("select max(XLXSBJCL_BJCLID) from XLXSBJCL where XLXSBJCL_BJCLID like :pPrefix");
            esql.ParamByName("pPrefix").Value = sPrefix + '%';
            DataSet edat = edb.OpenDataSet(esql);

            if (!string.IsNullOrEmpty(edat.Tables[0].Rows[0][0].ToString().Trim()))
            {
                double sss = CMISproConvert.StrToFloat(edat.Tables[0].Rows[0][0].ToString().Trim().Substring(6, 4));

                return sPrefix + Convert.ToString(sss + 1).PadLeft(4, '0');
            }
            else
            {
                return sPrefix + "0000";
            }
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControls()
        {
            // "1" and "2" are the values OnNewRecorder defaults to and DataLogicValid tests;
            // clearing first keeps a repeat call from duplicating them.
            cbxBJHQ.ClearItems();
            cbxBJHQ.Items.Add(new ListItem("材料行情", "1"));
            cbxBJHQ.Items.Add(new ListItem("物料行情", "2"));
        }

        /// <summary>
        /// 装入行情更新人员
        /// </summary>
        private void LoadHQBDPLGroup()
        {
            // Each distinct non-blank XLXSBJCL_HQBDPL value becomes value + '↑' + upper-cased
            // ConvertZJM(value) + '##' + value + '$$,'. The client script splits on '$$,', shows
            // the part before '↑' and matches against the whole entry, so a value X is found by
            // typing X or by its code.
            TDatabase edb = TContextDatabases.GetDatabase("DBERP");
            StringBuilder sUsers = new StringBuilder();
            try
            {
                SqlBuilder esql = new SqlBuilder(edb);
                esql.Clear();
                esql.Add("select distinct XLXSBJCL_HQBDPL as HQBDPL from XLXSBJCL ");
                DataSet edat = edb.OpenDataSet(esql);
                for (int i = 0; i < edat.Tables[0].Rows.Count; i++)
                {
                    if (!edat.Tables[0].Rows[i]["HQBDPL"].ToString().Trim().Equals(""))
                        sUsers.Append(edat.Tables[0].Rows[i]["HQBDPL"].ToString().Trim() + "↑" + CMISproConvert.ConvertZJM(edat.Tables[0].Rows[i]["HQBDPL"].ToString().Trim()).ToUpper() + "##" + edat.Tables[0].Rows[i]["HQBDPL"].ToString().Trim() + "$$,");
                }
            }

            catch
            {
                // A failure shows a message and returns, but the finally block still writes
                // whatever was collected so far into hidHQBDPL, which may be nothing.
                ShowMessage("打开数据集出错，请和系统管理员联系！");
                return;
            }
            finally
            {
                hidHQBDPL.Text = sUsers.ToString().Trim();
            }
        }
        /// <summary>
        /// Typed view of the page's master; Page_Load uses it to switch off the attachment button.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)Page.Master;
            }
        }
        /// <summary>
        /// One entity per page instance, assigned to CurEntity in Page_Load; LoadRecord and
        /// Master_BeforeSaveAction add their key parameters to its Param collection.
        /// </summary>
        private CableQuoteMaterialEntity entity = new CableQuoteMaterialEntity();


    }
}

/*
 * Dialog page that sets price-adjustment factor values in bulk for one model, voltage grade and
 * core structure across several main-core cross-section ranges. Page_Load identifies the module,
 * binds the entity and disables every toolbar button of the master card, so writing happens only
 * through btnOK. OnNewRecorder and SetComboxItems read the structure-table id and the factor list
 * from page parameters. btnOK_Click parses one "lower,upper|value" line at a time from txtYZZ
 * inside a single transaction. Each line is validated and checked for overlapping ranges, then
 * merged into XLXSBJDYZZ7. Any rejected line rolls back the whole batch.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJ7_PLSZInfo : SingleCardBase
    {
        /// <summary>
        /// Entity instance handed to the base page as CurEntity on every request.
        /// </summary>
        private VoltageQuoteTable entity = new VoltageQuoteTable();

        protected void Page_Load(object sender, EventArgs e)
        {
            // These identifiers and the current master and entity are set on postbacks too, before
            // InitPage runs.
            this.UMID = 100860031;
            UMName = "按型号电压芯线结构主芯截面范围调报价";
            this.CurMaster = this.Master as IDBCurBase;
            this.CurEntity = entity as EntityManager;

            this.PageHeight = 400;
            this.PageWidth = 500;

            this.Master.EnableCopyBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableSaveBtn = false;
            this.Master.EnablePrintBtn = false;

            // InitControls is empty, so this branch currently does nothing.
            if (!IsPostBack)
            {
                InitControls();
            }
            InitPage();
        }

        /// <summary>
        /// Hides the base Master with a typed one; the cast throws InvalidCastException if the page
        /// is given a different master type.
        /// </summary>
        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)(base.Master); }
        }

        protected override void SetControlState()
        {
            base.SetControlState();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            // btnOK refuses to save while this hidden id is empty.
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ7_JGBID");

            // TJYZList holds comma-separated "id|label" entries; with only one entry it is
            // preselected, e.g. "F1|x" selects value "F1".
            if (!PageParam.GetRTrimString("TJYZList").Contains(","))
            {
                cbxTJYZ.SelectedValue = PageParam.GetRTrimString("TJYZList").Split('|')[0];
            }
        }

        protected override void SetComboxItems()
        {
            TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);

            cbxTJYZ.Items.Clear();
            // Each entry becomes an item whose text is the whole entry and whose value is the part
            // before the first '|'. An empty TJYZList still yields one item with empty text and
            // value.
            foreach (string _rowItem in PageParam.GetRTrimString("TJYZList").Split(','))
            {
                cbxTJYZ.Items.Add(new ListItem(_rowItem, _rowItem.Split('|')[0]));
            }
            cbxTJYZ.ShowValue = false;

            base.SetComboxItems();
        }

        private void InitControls()
        { 
        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            if (txtJGBID.Value.Trim().Equals(""))
            {
                ShowMessage("请先进行查询！");
                return;
            }
            if (cbxXLXHID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("型号不允许为空！");
                return;
            }
            if (cbxTJYZ.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价因子不允许为空！");
                return;
            }
            if (txtYZZ.Text.Trim().Equals(""))
            {
                ShowMessage("主芯截面范围|因子值不允许为空！");
                return;
            }

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            try
            {
                string Vzhendingwzend = txtYZZ.Text;
                // Splitting on '\n' and then stripping '\r' below accepts both Unix and Windows
                // line breaks.
                string[] arrayText = Vzhendingwzend.Split('\n');

                // The transaction spans all lines, so either every line is stored or, on any
                // rejection or exception, none is.
                database.BeginTrans();

                for (int i = 0; i < arrayText.Length; i++)
                {
                    arrayText[i] = arrayText[i].Replace("\n", "");
                    arrayText[i] = arrayText[i].Replace("\r", "");
                    if (string.IsNullOrEmpty(arrayText[i]))
                    {
                        continue;
                    }

                    // A line without '|' rejects the whole batch; any text after a second '|' or a
                    // second ',' is ignored.
                    if (arrayText[i].Split('|').Length < 2)
                    {
                        ShowMessage("主芯截面范围|因子值格式不正确！");
                        database.RollbackTrans();
                        return;
                    }
                    string zhendingfw = arrayText[i].Split('|')[0];
                    if (string.IsNullOrEmpty(zhendingfw) || !zhendingfw.Contains(","))
                    {
                        ShowMessage("主芯截面范围|因子值格式不正确！");
                        database.RollbackTrans();
                        return;
                    }
                    double _ZXJMXX = CMISproConvert.StrToFloat(zhendingfw.Split(',')[0]);
                    double _ZXJMSX = CMISproConvert.StrToFloat(zhendingfw.Split(',')[1]);
                    double _yzz = CMISproConvert.StrToFloat(arrayText[i].Split('|')[1]);

                    if (_ZXJMXX < 0)
                    {
                        ShowMessage("主芯截面下限--不允许为负数！");
                        database.RollbackTrans();
                        return;
                    }
                    if (_ZXJMSX < 0)
                    {
                        ShowMessage("主芯截面上限--不允许为负数！");
                        database.RollbackTrans();
                        return;
                    }

                    // An upper bound of 0 means the range has no upper limit, so lower > upper is
                    // only checked when the upper bound is nonzero; "10,0|1.2" means 10 and above.
                    if (_ZXJMSX != 0)
                    {
                        if (_ZXJMXX > _ZXJMSX)
                        {
                            ShowMessage("主芯截面下限不允许超过主芯截面上限！");
                            database.RollbackTrans();
                            return;
                        }
                    }

                    //校验是否有区间交集
                    SqlBuilder tSQL_Check = new SqlBuilder(database);
                    // First looks for a row with exactly the same key and range; if one exists,
                    // the overlap check is skipped and the merge below just updates its value.
                    tSQL_Check.Clear();
                    tSQL_Check.Add("select 1 from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID= :pJGBID and XLXSBJDYZZ7_XLXHID= :pXLXHID ");
                    tSQL_Check.Add(" and XLXSBJDYZZ7_DYDJID= :pDYDJID and XLXSBJDYZZ7_XXJGID = :pXXJGID and XLXSBJDYZZ7_ZXJMSX=:pZXJMSX ");
                    tSQL_Check.Add(" and XLXSBJDYZZ7_ZXJMXX = :pZXJMXX and XLXSBJDYZZ7_YZID = :pYZID ");

                    tSQL_Check.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    tSQL_Check.ParamByName("pYZID").Value = cbxTJYZ.SelectedValue.Trim();
                    tSQL_Check.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    // An empty voltage grade or core structure is stored and compared as a single
                    // space, so the same substitution must be used in all three statements or keys
                    // stop matching.
                    tSQL_Check.ParamByName("pDYDJID").Value = (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim());
                    tSQL_Check.ParamByName("pXXJGID").Value = (txtXXJGID.Text.Trim().Equals("") ? " " : txtXXJGID.Text.Trim());
                    tSQL_Check.ParamByName("pZXJMXX").Value = _ZXJMXX;
                    tSQL_Check.ParamByName("pZXJMSX").Value = _ZXJMSX;

                    DataSet dataSet_Check = database.OpenDataSet(tSQL_Check);
                    if (dataSet_Check.Tables[0].Rows.Count <= 0)
                    {
                        tSQL_Check.Clear();
                        tSQL_Check.Add("select XLXSBJDYZZ7_XLXHID, XLXSBJDYZZ7_DYDJID, XLXSBJDYZZ7_XXJGID, XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_ZXJMSX ");
                        tSQL_Check.Add("from XLXSBJDYZZ7 ");
                        tSQL_Check.Add("where XLXSBJDYZZ7_JGBID=:pJGBID and XLXSBJDYZZ7_YZID=:pYZID ");
                        tSQL_Check.Add(" and XLXSBJDYZZ7_XLXHID=:pXLXHID and XLXSBJDYZZ7_DYDJID=:pDYDJID ");
                        tSQL_Check.Add(" and XLXSBJDYZZ7_XXJGID=:pXXJGID  ");
                        // A new range overlaps when the existing lower bound lies inside it, the
                        // existing upper bound lies inside it, or the existing range contains it,
                        // with open ends treated as unbounded. Shared endpoints count: existing
                        // 10–25 conflicts with new 0–10 through the first branch and with new
                        // 16–35 through the second.
                        tSQL_Check.Add(" and ((XLXSBJDYZZ7_ZXJMXX>=:pZXJMXX ");
                        if (_ZXJMSX != 0)
                        { tSQL_Check.Add("   and XLXSBJDYZZ7_ZXJMXX<=:pZXJMSX "); }
                        tSQL_Check.Add("        ) ");
                        tSQL_Check.Add("     or (");
                        if (_ZXJMSX != 0)
                        { tSQL_Check.Add("     XLXSBJDYZZ7_ZXJMSX>0 and XLXSBJDYZZ7_ZXJMSX>=:pZXJMXX and XLXSBJDYZZ7_ZXJMSX<=:pZXJMSX "); }
                        else
                        {
                            tSQL_Check.Add("     (XLXSBJDYZZ7_ZXJMSX>0 and XLXSBJDYZZ7_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZ7_ZXJMSX=0) ");
                        }
                        tSQL_Check.Add("        ) ");
                        tSQL_Check.Add("     or (XLXSBJDYZZ7_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZ7_ZXJMSX=0 or XLXSBJDYZZ7_ZXJMSX>=:pZXJMSX))");
                        tSQL_Check.Add("      ) ");

                        tSQL_Check.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                        tSQL_Check.ParamByName("pYZID").Value = cbxTJYZ.SelectedValue.Trim();
                        tSQL_Check.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                        tSQL_Check.ParamByName("pDYDJID").Value = (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim());
                        tSQL_Check.ParamByName("pXXJGID").Value = (txtXXJGID.Text.Trim().Equals("") ? " " : txtXXJGID.Text.Trim());
                        tSQL_Check.ParamByName("pZXJMXX").Value = _ZXJMXX;
                        if (_ZXJMSX != 0)
                        { tSQL_Check.ParamByName("pZXJMSX").Value = _ZXJMSX; }

                        dataSet_Check.Clear();
                        dataSet_Check = database.OpenDataSet(tSQL_Check);
                        // Only the first conflicting row is reported. Its range is shown as
                        // "lower～upper", or "lower～--" when its upper bound is 0.
                        if (dataSet_Check.Tables[0].Rows.Count > 0)
                        {
                            string _zhendingfwYiLu = "";
                            string _zhendingfwXin = "";
                            string _chanpinxx = "（型号：" + dataSet_Check.Tables[0].Rows[0]["XLXSBJDYZZ7_XLXHID"].ToString().Trim() + "，电压等级：" + dataSet_Check.Tables[0].Rows[0]["XLXSBJDYZZ7_DYDJID"].ToString().Trim() + "，芯线结构：" + dataSet_Check.Tables[0].Rows[0]["XLXSBJDYZZ7_XXJGID"].ToString().Trim() + "）";

                            if(CMISproConvert.StrToFloat(dataSet_Check.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMSX"].ToString()) != 0)
                                _zhendingfwYiLu = dataSet_Check.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim() + "～" + dataSet_Check.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMSX"].ToString().Trim();
                            else
                                _zhendingfwYiLu = dataSet_Check.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim() + "～--";

                            if(_ZXJMSX != 0)
                                _zhendingfwXin = _ZXJMXX.ToString().Trim() + "～" + _ZXJMSX.ToString().Trim();
                            else
                                _zhendingfwXin = _ZXJMXX.ToString().Trim() + "～--";

                            // Placeholders: {0} existing range, {1} factor item text, {2}
                            // model/voltage/structure of the existing row, {3} new range.
                            ShowMessage(string.Format("因子{1}的主芯截面区间【{3}】与已有主芯截面区间【{0}】{2}的记录有交集！", _zhendingfwYiLu, cbxTJYZ.SelectedItem.Text.Trim(), _chanpinxx, _zhendingfwXin));
                            database.RollbackTrans();
                            return;
                        }   
                    }


                    //存在这条记录就更新，不存在就增加
                    SqlBuilder tSQL = new SqlBuilder(database);
                    tSQL.Clear();
                    tSQL.Add(" merge into XLXSBJDYZZ7 a using ");
                    tSQL.Add("  (select :pJGBID as JGBID,:pXLXHID as XLXHID,:pDYDJID as DYDJID, ");
                    tSQL.Add("   :pXXJGID as XXJGID, :pZXJMSX as ZXJMSX ,:pZXJMXX as ZXJMXX ,:pYZID as YZID) c ");
                    tSQL.Add("   on(a.XLXSBJDYZZ7_JGBID = c.JGBID ");
                    tSQL.Add("   and a.XLXSBJDYZZ7_XLXHID = c.XLXHID ");
                    tSQL.Add("   and a.XLXSBJDYZZ7_DYDJID = c.DYDJID ");
                    tSQL.Add("   and a.XLXSBJDYZZ7_XXJGID = c.XXJGID ");
                    tSQL.Add("   and a.XLXSBJDYZZ7_ZXJMSX = c.ZXJMSX ");
                    tSQL.Add("   and a.XLXSBJDYZZ7_ZXJMXX = c.ZXJMXX ");
                    tSQL.Add("   and a.XLXSBJDYZZ7_YZID = c.YZID) ");
                    tSQL.Add("   when matched then update set XLXSBJDYZZ7_YZZ = :pYZZ,XLXSBJDYZZ7_WHR = :pWHR,XLXSBJDYZZ7_WHRID =:pWHRID,XLXSBJDYZZ7_WHSJ =:pWHSJ  ");
                    tSQL.Add("   when not matched then insert   ");
                    tSQL.Add("   (XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX, ");
                    tSQL.Add("   XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_WHR,XLXSBJDYZZ7_WHRID,XLXSBJDYZZ7_WHSJ) values ");
                    tSQL.Add("   (:pJGBID,:pXLXHID,:pDYDJID,:pXXJGID,:pZXJMSX,:pZXJMXX, ");
                    tSQL.Add("   :pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ) ");

                    tSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    tSQL.ParamByName("pYZID").Value = cbxTJYZ.SelectedValue.Trim();
                    tSQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    tSQL.ParamByName("pDYDJID").Value = (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim());
                    tSQL.ParamByName("pXXJGID").Value = (txtXXJGID.Text.Trim().Equals("") ? " " : txtXXJGID.Text.Trim());
                    tSQL.ParamByName("pZXJMXX").Value = _ZXJMXX;
                    tSQL.ParamByName("pZXJMSX").Value = _ZXJMSX;
                    tSQL.ParamByName("pYZZ").Value = _yzz;

                    // Maintainer name and id come from the session. The time is the server's local
                    // time formatted as a string in the current culture.
                    tSQL.ParamByName("pWHR").Value = tSession.UserName;
                    tSQL.ParamByName("pWHRID").Value = tSession.UserId;
                    tSQL.ParamByName("pWHSJ").Value = DateTime.Now.ToString().Trim();

                    database.ExecSQL(tSQL);
                }

                // The commit happens only after every line has passed, so a batch with only blank
                // lines commits nothing yet still reports success.
                database.CommitTrans();
                ShowMessage("批量设置成功！");
            }
            catch (Exception ex)
            {
                // Any exception, including a database error from a merge, shows its message and
                // undoes all lines written so far.
                ShowMessage(ex.Message);
                database.RollbackTrans();
            }
        }

        /// <summary>
        /// Closes the dialog through client script without saving anything.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            DialogOperationScript ds = new DialogOperationScript(this);
            ds.CloseSelf();
            ds.Execute();
        }
    }
}

/*
 * Runs a small dialog that copies factor rows between XLXSJGBYZZ4 and XLXSBJDYZZ7. On first load
 * Page_Load keeps the JGBID, TJYZID, TJYZMC and LY page parameters in hidden fields. It fills
 * cbxYZID with candidate target factors from XLXSTZYZ and preselects a default factor when exactly
 * one is found. btnQD_Click reads those hidden fields back and asks for confirmation through
 * Confirm. Then, in one transaction, it deletes the target factor's rows and re-inserts them from
 * the source factor's rows. LY sets the direction: JGB copies into XLXSBJDYZZ7, and any other
 * value copies into XLXSJGBYZZ4.
 */
using System;
using BraraRia.N_MODEL.Page;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC2;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Data;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 因子选择界面
    /// </summary>
    public partial class TZYZBJ_YZXZInfo : SingleCardBase
    {
        /// <summary>
        /// Card entity handed to the base class through CurEntity; the copy in btnQD_Click uses
        /// direct SQL and never reads or writes this entity.
        /// </summary>
        private TZYZBJ_YZXZEntity entity = new TZYZBJ_YZXZEntity();
        /// <summary>
        /// 重写基类方法，返回具体的母版
        /// </summary>
        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        /// <param name="sender">事件的发送者</param>
        /// <param name="e">传递的参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Module id and name are assigned before InitPage is called.
            this.UMID = 100860031;
            this.UMName = "因子选择";
            this.CurMaster =Master;
            this.CurEntity = entity;
            
            this.PageHeight = 180;
            this.PageWidth = 420;

            // Every master toolbar button is switched off before InitPage, leaving btnQD and btnQX
            // as the page's own actions.
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;
            InitPage();

            // Runs only on the first request. Hidden field values travel back with each form post,
            // so btnQD_Click can still read them on later postbacks without re-reading the page
            // parameters.
            if (!IsPostBack)
            {
                txtJGBID.Value = PageParam.GetRTrimString("JGBID");
                txtYZID.Value = PageParam.GetRTrimString("TJYZID");
                txtYZMC.Value = PageParam.GetRTrimString("TJYZMC");
                txtLY.Value = PageParam.GetRTrimString("LY");

                // An exact, case-sensitive match on JGB selects the first wording; any other
                // value, including an empty one, takes the else branch.
                if (txtLY.Value.Equals("JGB"))
                {
                    lblTB.Text = "同步调价表数据至报价单因子调价表";

                }
                else {
                    lblTB.Text = "同步调价表数据至价格表因子调价表";
                
                }
                // Default target factor; it stays empty unless the query below returns exactly one
                // row.
                string YZID = "";
                TDatabase DB = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sTSQL = new SqlBuilder(DB);
                sTSQL.Clear();
                // isnull with ' ' makes null and blank MRTBYZ values compare alike, so both are
                // excluded, and distinct folds repeats. Example: values B, B and null give one row
                // (B), which is preselected; B and C give two rows and nothing is preselected.
                sTSQL.Add(" select distinct XLXSTZYZ_MRTBYZ from XLXSTZYZ where isnull(XLXSTZYZ_MRTBYZ,' ') <> ' ' and XLXSTZYZ_YZID = :pYZID ");
                sTSQL.ParamByName("pYZID").Value = txtYZID.Value;
                 
                DataSet sTable = DB.OpenDataSet(sTSQL);

                if (sTable.Tables[0].Rows.Count == 1)
                {
                    YZID = sTable.Tables[0].Rows[0]["XLXSTZYZ_MRTBYZ"].ToString().Trim();
                }
                // The same builder is cleared and reused for the candidate list.
                sTSQL.Clear();
                sTSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
                sTSQL.Add("  from XLXSTZYZ");
                // Candidates use the same filters that btnQD_Click uses to look up the chosen
                // factor's JGBID: BJD with TJYS 7 when LY is JGB, and JZJ with TJYS 4 otherwise.
                if (txtLY.Value.Equals("JGB"))
                {
                    sTSQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='7' ");
                }
                else 
                sTSQL.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='4' ");
                sTSQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
                sTSQL.ParamByName("pJGBID").Value = txtJGBID.Value;

                sTable = DB.OpenDataSet(sTSQL);
                // Cleared first, so the list holds only this query's rows. Each item shows the
                // trimmed YZMC as its text and carries the trimmed YZID as its value, which
                // btnQD_Click reads through SelectedValue.
                cbxYZID.ClearItems();
                for(int i=0; i<sTable.Tables[0].Rows.Count; i++)
                {
                        cbxYZID.Items.Add(new ListItem(sTable.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim(), sTable.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()));
                }
                // Preselects only when a default was found; it is trimmed the same way as the item
                // values, so the two can match.
                if(!YZID.Equals(""))
                cbxYZID.SelectedValue = YZID;
             
            }

        }

        /// <summary>
        /// Handles the confirm button over more than one request: a selection check, then a Y/N
        /// question through Confirm, then the copy. Nothing is written until the recorded answer
        /// for IsQD is Y.
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            String s="";
            // An empty selection stops here, before any question is asked.
            if (cbxYZID.SelectedValue.Trim().Equals(""))
            {
               ShowMessage("请选择调价因子！");
                return;
            }
            else {


                // The message names the source by txtYZMC and the target by the selected item's
                // text; its wording follows LY in the same way lblTB does.
                if (txtLY.Value.Equals("JGB"))
                {
                    s = "将同步【" + txtYZMC.Value.Trim() + "】价格表因子调价表数据至【" + cbxYZID.SelectedItem.Text.Trim() + "】报价单因子调价表，是否确认？";
                }
                else {
                    s = "将同步【" + txtYZMC.Value.Trim() + "】报价单因子调价表数据至【" + cbxYZID.SelectedItem.Text.Trim() + "】价格表因子调价表，是否确认？";
                
                }


                // The question is registered on every pass, then the code branches on the recorded
                // answer. An empty answer means no reply yet, so the handler only asks and ends. N
                // clears the state and writes nothing. Y clears the state and performs the copy.
                Confirm.Register("IsQD", s);
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                    // The delete and the insert share one transaction on DBERP, so on any
                    // exception the target factor's old rows are restored by the rollback.
                    TDatabase DB = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sSQL = new SqlBuilder(DB);

                    try
                    {
                        DB.BeginTrans();
                        if (txtLY.Value.Equals("JGB"))
                        {
                            // Target table id: taken from the first XLXSTZYZ row for the chosen
                            // factor under BJD with TJYS 7. If no row matches, it stays empty and
                            // is used as is.
                            String JGBID="";
                            sSQL.Clear();
                            sSQL.Add(" select XLXSTZYZ_JGBID,XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS = '7' and  XLXSTZYZ_YZID = :pYZID ");
                            sSQL.ParamByName("pYZID").Value=cbxYZID.SelectedValue.Trim();

                            DataSet sTable =DB.OpenDataSet(sSQL);

                            if (sTable.Tables[0].Rows.Count > 0)
                            { 
                                JGBID= sTable.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                            }


                            // Deleting the target factor's existing rows first makes the copy a
                            // replacement, so running it twice leaves one set of rows, not two.
                            sSQL.Clear();
                            sSQL.Add("delete from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = :pJGBID and XLXSBJDYZZ7_YZID = :pYZID ");
                            sSQL.ParamByName("pJGBID").Value=JGBID;
                            sSQL.ParamByName("pYZID").Value=cbxYZID.SelectedValue.Trim();
                            DB.ExecSQL(sSQL);




                            sSQL.Clear();
                            // The insert-select copies every XLXSJGBYZZ4 row of the source
                            // (txtJGBID, txtYZID), keeping model, voltage, core structure, section
                            // bounds and YZZ. It swaps in the target's table id and factor id and
                            // stamps the session user and current time. Example: with 3 source
                            // rows and 5 old target rows, the target factor holds exactly those 3
                            // rows after commit.
                            sSQL.Add(" insert into XLXSBJDYZZ7(XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_WHR,XLXSBJDYZZ7_WHRID,XLXSBJDYZZ7_WHSJ)");
                            sSQL.Add(" select :XLXSBJDYZZ7_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX,:XLXSBJDYZZ7_YZID,XLXSJGBYZZ4_YZZ,:XLXSBJDYZZ7_WHR,:XLXSBJDYZZ7_WHRID,:XLXSBJDYZZ7_WHSJ from XLXSJGBYZZ4 ");
                            sSQL.Add(" where XLXSJGBYZZ4_JGBID = :XLXSJGBYZZ4_JGBID and XLXSJGBYZZ4_YZID = :XLXSJGBYZZ4_YZID ");
                            sSQL.ParamByName("XLXSBJDYZZ7_JGBID").Value = JGBID;


                            sSQL.ParamByName("XLXSBJDYZZ7_YZID").Value = cbxYZID.SelectedValue.Trim();


                            sSQL.ParamByName("XLXSJGBYZZ4_JGBID").Value = txtJGBID.Value.Trim();
                            sSQL.ParamByName("XLXSJGBYZZ4_YZID").Value = txtYZID.Value.Trim();
                            sSQL.ParamByName("XLXSBJDYZZ7_WHR").Value = tSession.UserName;
                            sSQL.ParamByName("XLXSBJDYZZ7_WHRID").Value = tSession.UserId;

                            
                            sSQL.ParamByName("XLXSBJDYZZ7_WHSJ").Value = DateTime.Now;
                           DB.ExecSQL(sSQL);

                        }
                        else {

                            // Mirror of the branch above with the sides swapped. The target id
                            // comes from XLXSTZYZ under JZJ with TJYS 4; rows are deleted from
                            // XLXSJGBYZZ4 and refilled from the source's XLXSBJDYZZ7 rows, with
                            // the same column mapping and stamping.
                            String JGBID = "";
                            sSQL.Clear();
                            sSQL.Add(" select XLXSTZYZ_JGBID,XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS = '4' and  XLXSTZYZ_YZID = :pYZID ");
                            sSQL.ParamByName("pYZID").Value = cbxYZID.SelectedValue.Trim();

                            DataSet sTable = DB.OpenDataSet(sSQL);

                            if (sTable.Tables[0].Rows.Count > 0)
                            {
                                JGBID = sTable.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                            }

                            sSQL.Clear();
                            sSQL.Add("delete from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = :pJGBID and XLXSJGBYZZ4_YZID = :pYZID ");
                            sSQL.ParamByName("pJGBID").Value = JGBID;
                            sSQL.ParamByName("pYZID").Value = cbxYZID.SelectedValue.Trim();
                            DB.ExecSQL(sSQL);

                            sSQL.Clear();

                            sSQL.Add(" insert into XLXSJGBYZZ4(XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_WHR,XLXSJGBYZZ4_WHRID,XLXSJGBYZZ4_WHSJ)");
                            sSQL.Add(" select :XLXSJGBYZZ4_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,:XLXSJGBYZZ4_YZID,XLXSBJDYZZ7_YZZ,:XLXSJGBYZZ4_WHR,:XLXSJGBYZZ4_WHRID,:XLXSJGBYZZ4_WHSJ from XLXSBJDYZZ7 ");
                            sSQL.Add(" where XLXSBJDYZZ7_JGBID = :XLXSBJDYZZ7_JGBID and XLXSBJDYZZ7_YZID = :XLXSBJDYZZ7_YZID ");
                            sSQL.ParamByName("XLXSJGBYZZ4_JGBID").Value =  JGBID;
                            sSQL.ParamByName("XLXSJGBYZZ4_YZID").Value = cbxYZID.SelectedValue.Trim();
                            sSQL.ParamByName("XLXSBJDYZZ7_JGBID").Value =  txtJGBID.Value.Trim();
                            sSQL.ParamByName("XLXSBJDYZZ7_YZID").Value = txtYZID.Value.Trim();
                            sSQL.ParamByName("XLXSJGBYZZ4_WHR").Value = tSession.UserName;
                            sSQL.ParamByName("XLXSJGBYZZ4_WHRID").Value = tSession.UserId;


                            sSQL.ParamByName("XLXSJGBYZZ4_WHSJ").Value = DateTime.Now;
                            DB.ExecSQL(sSQL);


                        }

                        // Commit is reached only after both statements succeed; the success
                        // message and closing the window come after it.
                        DB.CommitTrans();
                        ShowMessage("同步成功！");
                        CloseWindow();
                    }
                    catch (System.Exception ex)
                    {
                        // Any failure lands here: the error text is shown and the transaction is
                        // rolled back, so a delete without its insert is not kept, and the dialog
                        // stays open.
                        ShowMessage(ex.Message);
                        DB.RollbackTrans();
                    }
                }
            }
        }

        /// <summary>
        /// Closes the dialog without touching the database.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}

/*
 * A pop-up page for editing adjustment values. The values belong to one combination of BJDID,
 * JGBID, CPMLID and the ZXJMSX/ZXJMXX range, all read from page parameters, and are stored in
 * XLXSBJDYZZC. TJYZList is a comma-separated list of entries such as "BJ03|label(X)", and it picks
 * which of 20 fixed rows are labelled and shown. Each row has four number boxes: CPML, RDT, PB and
 * NH. Page_Load runs SetTJYZLable on every request and InitControl only on the first request.
 * btnQR_Click first asks a yes/no question, which takes a round trip. It then rewrites the rows
 * for this key from the boxes, optionally spreads three of the values across the quote, and
 * refreshes the opener.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using System.Data;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJC_YZZTZInfo : SingleCardBase
    {
        #region 定义变量
        /// <summary>
        /// Handed to the base page as CurEntity in Page_Load; nothing else here reads or writes it.
        /// </summary>
        TZYZBJC_YZZTZ entity = new TZYZBJC_YZZTZ();

        string sBJDID = "";
        string sJGBID = "";
        string sCPMLID = "";

        /// <summary>
        /// The range bounds are kept as the raw parameter text and converted with StrToFloat each
        /// time they are used. The reading, the insert and the delete therefore all match on the
        /// same converted number.
        /// </summary>
        string sZXJMSX = "";
        string sZXJMXX = "";
        #endregion
        #region 事件
        /// <summary>
        /// Every toolbar button on the master card is turned off, because saving goes only through
        /// btnQR_Click and closing through btnQX_Click.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860072;
            this.UMName = "按产品目录主芯截面范围产品特性调报价";
            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            this.PageHeight = 450;
            this.PageWidth = 500;
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;
            // The fields are filled from the page parameters before InitControl and btnQR_Click
            // run, and both of those build their SQL keys from these fields.
            this.sBJDID = this.PageParam.GetRTrimString("BJDID");
            this.sJGBID = this.PageParam.GetRTrimString("JGBID");
            this.sCPMLID = this.PageParam.GetRTrimString("CPMLID");

            this.sZXJMSX = this.PageParam.GetRTrimString("ZXJMSX");
            this.sZXJMXX = this.PageParam.GetRTrimString("ZXJMXX");
            this.InitPage();
            // This runs before the IsPostBack check, so row labels, decimal places and visibility
            // are set again on postbacks too, not only on the first request.
            SetTJYZLable();
            // Database values are loaded only on the first request. If they were loaded on the
            // postback from btnQR_Click, they would overwrite what the user typed before it is
            // saved.
            if (!this.IsPostBack)
            {
                InitControl();
            }
        }
        #endregion
        #region 方法
        /// <summary>
        /// Fills the catalog combo, the two range boxes and the four boxes of each listed row from
        /// the saved rows that match the key.
        /// </summary>
        private void InitControl()
        {
            // Only catalogs whose XLXSCPML_TYBZ is not 'Y' are listed; a null TYBZ counts as 'N'.
            // If sCPMLID is not among them, the preselection has nothing to match.
            BraraRia.N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", this.cbxCPML, "select XLXSCPML_CPMLID,XLXSCPML_CPMLMC  from XLXSCPML where isnull(XLXSCPML_TYBZ,'N')<>'Y' order by XLXSCPML_CPMLID ", false);
            this.cbxCPML.SelectedValue = this.sCPMLID;

            this.txtZXJMSX.Value = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(this.sZXJMSX);
            this.txtZXJMXX.Value =BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(this.sZXJMXX);

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database); sql.Clear();
            // The {0} placeholder is always filled with "C", so every query in this page works on
            // table XLXSBJDYZZC.
            sql.Add(string.Format(" select XLXSBJDYZZ{0}_YZID,XLXSBJDYZZ{0}_CPMLYZZ,XLXSBJDYZZ{0}_RDTYZZ,XLXSBJDYZZ{0}_PBYZZ, XLXSBJDYZZ{0}_NHYZZ from XLXSBJDYZZ{0} ", "C"));
            sql.Add(string.Format(" where   XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_BJDID=:pBJDID  ", "C"));
            sql.Add(string.Format("     and XLXSBJDYZZ{0}_CPMLID=:pCPMLID  ", "C"));
            // The range is matched by exact equality on the converted floats, so a saved row
            // appears only when the bounds passed in equal the stored bounds.
            sql.Add(string.Format("     and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX ", "C"));
            sql.Add(string.Format("     order by XLXSBJDYZZ{0}_YZID", "C"));
            sql.ParamByName("pJGBID").Value = this.sJGBID;
            sql.ParamByName("pBJDID").Value = XLBJDUtils.FetEmptyStr(this.sBJDID);
            sql.ParamByName("pCPMLID").Value = this.sCPMLID;
            sql.ParamByName("pZXJMSX").Value = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat( this.sZXJMSX);
            sql.ParamByName("pZXJMXX").Value = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(this.sZXJMXX);
            DataSet ds = database.OpenDataSet(sql);
            // Column positions follow the select list: 0 = YZID, 1 = CPMLYZZ, 2 = RDTYZZ, 3 =
            // PBYZZ, 4 = NHYZZ.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string YZID = ds.Tables[0].Rows[i][0].ToString().Trim();
                double ZZ1 = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][1].ToString().Trim());
                double ZZ2 = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][2].ToString().Trim());
                double ZZ3 =BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][3].ToString().Trim());
                double ZZ4 = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][4].ToString().Trim());
                // A saved row is shown only when its YZID followed by "|" appears somewhere in the
                // raw TJYZList text. For example, YZID "BJ05" needs "BJ05|" in the list; otherwise
                // its stored values are not put into any box.
                if (this.PageParam.GetRTrimString("TJYZList").Contains(YZID + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string sBJ = "BJ" + (j).ToString().PadLeft(2, '0');

                        BraraRia.N_CONTROL.gtNumTextBox txtCPML = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtCPML" + j.ToString().Trim());
                        BraraRia.N_CONTROL.gtNumTextBox txtRDT = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtRDT" + j.ToString().Trim());
                        BraraRia.N_CONTROL.gtNumTextBox txtPB = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtPB" + j.ToString().Trim());
                        BraraRia.N_CONTROL.gtNumTextBox txtNH = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtNH" + j.ToString().Trim());

                        // The YZID is compared with the two-digit code for row j, so "BJ05" fills
                        // txtCPML5, txtRDT5, txtPB5 and txtNH5.
                        if (YZID.Equals(sBJ))
                        {
                            txtCPML.Value = ZZ1;
                            txtRDT.Value = ZZ2;
                            txtPB.Value = ZZ3;
                            txtNH.Value = ZZ4;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Works in three passes over rows 1 to 20. The first pass sets the caption and number
        /// format of the listed rows. The second hides every row. The third shows the rows that
        /// have an entry in TJYZList.
        /// </summary>
        private void SetTJYZLable()
        {
            // An empty TJYZList splits into one empty entry, which matches no row, so all 20 rows
            // stay hidden.
            string[] arr = this.PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    // The "|" in the prefix stops row 1 from matching entries for other rows.
                    // "BJ01|" is not a prefix of "BJ010|...", and "BJ1" is never built because of
                    // PadLeft.
                    string sBJ = "BJ" + (j).ToString().PadLeft(2, '0') + "|";

                    BraraRia.N_CONTROL.gtNumTextBox txtCPML = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtCPML" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtRDT = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtRDT" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtPB = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtPB" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtNH = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtNH" + j.ToString().Trim());

                    BraraRia.N_CONTROL.gtLabel lblTJYZ = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());

                    if (arr[i].StartsWith(sBJ))
                    {
                        // The caption is the entry with its "BJnn|" prefix and any "(X)" removed,
                        // plus a full-width colon. For example, "BJ03|Rate(X)" becomes "Rate：" and
                        // "BJ04|Fee(元)" becomes "Fee(元)：".
                        string text = arr[i].Replace(sBJ, "").Replace("(X)", "") + "：";
                        lblTJYZ.Text = text;

                        // Entries ending in "(%)" or "(元)" get 2 decimal places and entries ending
                        // in "(X)" get 4. Any other ending leaves the boxes at their markup
                        // default.
                        if (arr[i].EndsWith("(%)") || arr[i].EndsWith("(元)"))
                        {
                            txtCPML.DecimalPlaces = 2;
                            txtRDT.DecimalPlaces = 2;
                            txtPB.DecimalPlaces = 2;
                            txtNH.DecimalPlaces = 2;
                        }
                        else if (arr[i].EndsWith("(X)"))
                        {
                            txtCPML.DecimalPlaces = 4;
                            txtRDT.DecimalPlaces = 4;
                            txtPB.DecimalPlaces = 4;
                            txtNH.DecimalPlaces = 4;
                        }
                    }
                }
            }

            // Hiding every row first means a row missing from TJYZList stays hidden even if a
            // style was set on it earlier.
            for (int j = 1; j <= 20; j++)
            {
                BraraRia.N_CONTROL.gtLabel lblTJYZ = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());

                BraraRia.N_CONTROL.gtLabel lblCPML = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblCPML" + j.ToString().Trim());
                BraraRia.N_CONTROL.gtLabel lblRDT = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblRDT" + j.ToString().Trim());
                BraraRia.N_CONTROL.gtLabel lblPB = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblPB" + j.ToString().Trim());
                BraraRia.N_CONTROL.gtLabel lblNH = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblNH" + j.ToString().Trim());

                BraraRia.N_CONTROL.gtNumTextBox txtCPML = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtCPML" + j.ToString().Trim());
                BraraRia.N_CONTROL.gtNumTextBox txtRDT = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtRDT" + j.ToString().Trim());
                BraraRia.N_CONTROL.gtNumTextBox txtPB = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtPB" + j.ToString().Trim());
                BraraRia.N_CONTROL.gtNumTextBox txtNH = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtNH" + j.ToString().Trim());

                lblTJYZ.Style["display"] = "none";

                lblCPML.Style["display"] = "none";
                lblRDT.Style["display"] = "none";
                lblPB.Style["display"] = "none";
                lblNH.Style["display"] = "none";

                txtCPML.Style["display"] = "none";
                txtRDT.Style["display"] = "none";
                txtPB.Style["display"] = "none";
                txtNH.Style["display"] = "none";
            }

            // The earlier loops have found each control once per entry for every row. This pass
            // does the same and switches on all nine elements of each matching row.
            for (int i = 0; i < arr.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string sBJ = "BJ" + (j).ToString().PadLeft(2, '0') + "|";

                    BraraRia.N_CONTROL.gtLabel lblTJYZ = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());

                    BraraRia.N_CONTROL.gtLabel lblCPML = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblCPML" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtLabel lblRDT = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblRDT" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtLabel lblPB = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblPB" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtLabel lblNH = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblNH" + j.ToString().Trim());

                    BraraRia.N_CONTROL.gtNumTextBox txtCPML = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtCPML" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtRDT = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtRDT" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtPB = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtPB" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtNH = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtNH" + j.ToString().Trim());

                    if (arr[i].StartsWith(sBJ))
                    {
                        lblTJYZ.Style["display"] = "block";
                        lblCPML.Style["display"] = "block";
                        lblRDT.Style["display"] = "block";
                        lblPB.Style["display"] = "block";
                        lblNH.Style["display"] = "block";

                        txtCPML.Style["display"] = "block";
                        txtRDT.Style["display"] = "block";
                        txtPB.Style["display"] = "block";
                        txtNH.Style["display"] = "block";
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Exposes the page's master as MasterSingleCard, so the content controls can be looked up
        /// by name through ContentFormControl.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }
        /// <summary>
        /// Runs in two postbacks. The first click registers the question, shows it and returns
        /// without saving. The postback that carries the answer then does the save.
        /// </summary>
        protected void btnQR_Click(object sender, EventArgs e)
        {
            string IsQD = "";
            this.Confirm.Register("IsQD", "是否要按当前记录的特性加点更新报价单下其他产品目录的记录？");
            this.Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            // An empty value means the question has not been answered yet. Confirm.Clear after an
            // answer resets this, so the next click asks again.
            if (this.Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                this.Confirm.Ask("IsQD"); return;
            }
            else
            {
                // Any answer other than "N" or "Y" leaves IsQD empty. The save still runs, but
                // without the update across the quote.
                if (this.Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    this.Confirm.Clear(); IsQD = "N";
                }
                else if (this.Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    this.Confirm.Clear(); IsQD = "Y";
                }



                TDatabase database = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(database);
                sql.Clear();
                // Every existing row for this quote, price table, catalog and range is deleted
                // first. A factor that is no longer in TJYZList therefore disappears instead of
                // keeping an old value.
                sql.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_BJDID=:pBJDID and XLXSBJDYZZ{0}_CPMLID=:pCPMLID   and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX  ", "C"));
                sql.ParamByName("pJGBID").Value = this.sJGBID;
                sql.ParamByName("pBJDID").Value = this.sBJDID;
                sql.ParamByName("pCPMLID").Value = this.sCPMLID;
                sql.ParamByName("pZXJMSX").Value = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(this.sZXJMSX);
                sql.ParamByName("pZXJMXX").Value = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(this.sZXJMXX);
                database.ExecSQL(sql);
                string[] arr = this.PageParam.GetRTrimString("TJYZList").Split(',');
                // The time is taken once, so every row inserted or updated by this click carries
                // the same WHSJ.
                DateTime nowTime = System.DateTime.Now;
                for (int i = 0; i < arr.Length; i++)
                {
                    // One SqlBuilder is reused. Its text is reset for each entry, the shared key
                    // and audit parameters are set once, and then the row-specific parameters are
                    // filled just before each execute.
                    sql.Clear();
                    sql.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_BJDID, XLXSBJDYZZ{0}_CPMLID,XLXSBJDYZZ{0}_ZXJMSX,XLXSBJDYZZ{0}_ZXJMXX,XLXSBJDYZZ{0}_YZID,  ", "C"));
                    sql.Add(string.Format("        XLXSBJDYZZ{0}_CPMLYZZ, XLXSBJDYZZ{0}_RDTYZZ,XLXSBJDYZZ{0}_PBYZZ,XLXSBJDYZZ{0}_NHYZZ,XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", "C"));
                    sql.Add(string.Format(" values(:pJGBID,:pBJDID, :pCPMLID,:pZXJMSX,:pZXJMXX,:pYZID,:pCPMLYZZ,:pRDTYZZ,:pPBYZZ,:pNHYZZ,:pWHR,:pWHRID,:pWHSJ)" ));
                    sql.ParamByName("pJGBID").Value = this.sJGBID;
                    sql.ParamByName("pBJDID").Value = this.sBJDID;
                    sql.ParamByName("pCPMLID").Value = this.sCPMLID;
                    sql.ParamByName("pZXJMSX").Value = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(this.sZXJMSX);
                    sql.ParamByName("pZXJMXX").Value =BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat( this.sZXJMXX);
                    sql.ParamByName("pWHR").Value = this.tSession.UserName;
                    sql.ParamByName("pWHRID").Value = this.tSession.UserId;
                    sql.ParamByName("pWHSJ").Value = nowTime;

                    for (int j = 1; j <= 20; j++)
                    {
                        string sBJ = "BJ" + (j).ToString().PadLeft(2, '0') + "|";


                        BraraRia.N_CONTROL.gtNumTextBox txtCPML = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtCPML" + j.ToString().Trim());
                        BraraRia.N_CONTROL.gtNumTextBox txtRDT = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtRDT" + j.ToString().Trim());
                        BraraRia.N_CONTROL.gtNumTextBox txtPB = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtPB" + j.ToString().Trim());
                        
                        BraraRia.N_CONTROL.gtNumTextBox txtNH = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtNH" + j.ToString().Trim());

                        // Each entry that matches a row inserts one record. Its YZID is the code
                        // without the "|", for example "BJ03", and its four values are read from
                        // that row's boxes. An entry that matches none of BJ01 to BJ20 inserts
                        // nothing, and an entry listed twice is inserted twice.
                        if (arr[i].StartsWith(sBJ))
                        {
                            sql.ParamByName("pYZID").Value = sBJ.TrimEnd('|');
                            sql.ParamByName("pCPMLYZZ").Value = txtCPML.Value;
                            sql.ParamByName("pRDTYZZ").Value = txtRDT.Value;
                            sql.ParamByName("pPBYZZ").Value = txtPB.Value;
                            sql.ParamByName("pNHYZZ").Value = txtNH.Value;
                            database.ExecSQL(sql);
                        }

                    }
                }

                // When the answer is "Y", the RDT, PB and NH values of each listed factor are
                // copied onto rows of the same quote and price table. The catalog value CPMLYZZ is
                // not touched.
                if (IsQD.Equals("Y"))
                {
                    for (int i = 0; i < arr.Length; i++)
                    {
                        sql.Clear();
                        sql.Add(string.Format(" update XLXSBJDYZZ{0} set ", "C"));
                        sql.Add(string.Format("        XLXSBJDYZZ{0}_RDTYZZ =:pRDTYZZ,", "C"));
                        sql.Add(string.Format("        XLXSBJDYZZ{0}_PBYZZ = :pPBYZZ ,XLXSBJDYZZ{0}_NHYZZ = :pNHYZZ,", "C"));
                        sql.Add(string.Format("        XLXSBJDYZZ{0}_WHR=:pWHR, XLXSBJDYZZ{0}_WHRID=:pWHRID, XLXSBJDYZZ{0}_WHSJ =:pWHSJ ", "C"));
                        sql.Add(string.Format(" where 1=1  ", "C"));
                        // The WHERE clause has no catalog or range condition. It matches every
                        // catalog and every range in the quote that has this YZID, including the
                        // rows just inserted.
                        sql.Add(string.Format(" and XLXSBJDYZZ{0}_JGBID = :pJGBID and XLXSBJDYZZ{0}_BJDID = :pBJDID and XLXSBJDYZZ{0}_YZID = :pYZID  ", "C"));

                        sql.ParamByName("pJGBID").Value = this.sJGBID;
                        sql.ParamByName("pBJDID").Value = this.sBJDID;

                        sql.ParamByName("pWHR").Value = this.tSession.UserName;
                        sql.ParamByName("pWHRID").Value = this.tSession.UserId;
                        sql.ParamByName("pWHSJ").Value = nowTime;


                        for (int j = 1; j <= 20; j++)
                        {
                            string sBJ = "BJ" + (j).ToString().PadLeft(2, '0') + "|";


                            BraraRia.N_CONTROL.gtNumTextBox txtRDT = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtRDT" + j.ToString().Trim());
                            BraraRia.N_CONTROL.gtNumTextBox txtPB = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtPB" + j.ToString().Trim());
                           
                            BraraRia.N_CONTROL.gtNumTextBox txtNH = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtNH" + j.ToString().Trim());

                            // Matching works the same way as in the insert loop, so only factors
                            // named in TJYZList are spread. A factor with no row under other
                            // catalogs updates nothing there.
                            if (arr[i].StartsWith(sBJ))
                            {
                                sql.ParamByName("pYZID").Value = sBJ.TrimEnd('|');
                                sql.ParamByName("pRDTYZZ").Value = txtRDT.Value;
                                sql.ParamByName("pPBYZZ").Value = txtPB.Value;
                                sql.ParamByName("pNHYZZ").Value = txtNH.Value;
                                database.ExecSQL(sql);
                            }

                        }
                    }

                }
            // This part is reached only after an answer has been given. It clicks the opener's
            // button, whose ID comes from the RefreshCtrlID2 parameter, so the parent page
            // reloads; it then closes this dialog.
            DialogOperationScript ds = new DialogOperationScript(this);
            //刷新上级页面
            ds.ClickOwnerButton(this.PageParam.GetRTrimString("RefreshCtrlID2"));
            ds.CloseSelf();
            ds.Execute();
            }


        }
        /// <summary>
        /// Closes the window without writing anything, so values typed since the page was opened
        /// are discarded.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }
    }
}

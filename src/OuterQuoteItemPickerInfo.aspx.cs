/*
 * A dialog in which the user picks one value for a single attribute and returns it to the page
 * that opened it. The attribute is chosen by which key is present in the page parameters, tested
 * in the fixed order XLXHID, XLBZID, DYDJID, XLYSID, WGCPBZ. On the first load, InitControl fills
 * the one combo box for that key. btnOK_Click uses the same order to choose the opener's target
 * control and refresh button, whose ids also arrive as page parameters. Every master toolbar
 * button is disabled, so the page offers no record actions of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Utility;
using BraraRia.N_PUBLIC.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Assist;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
    public partial class OuterQuoteItemPickerInfo : SingleCardBase
    {
        private OuterQuoteDetailEntity entity = new OuterQuoteDetailEntity();
        /// <summary>
        /// WBBJDID, SELBJDID and DRHHList come from the page parameters and limit the XLBZID and
        /// DYDJID queries to matching XLWBBJDMX rows.
        /// </summary>
        private string sWBBJDID = "";
        private string sSELBJDID = "";
        private string sDRHHList = "";
        /// <summary>
        /// Working sets for InitControl: every listed standard or grade is loaded here, and the
        /// already matched ones are removed so that only the rest are appended afterwards.
        /// </summary>
        private Dictionary<string, string> dicXLBZID = new Dictionary<string, string>();
        private List<string> lstDYDJID = new List<string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            this.UMName = "外部线缆产品导入";
            CurMaster = this.Master;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;
            // All toolbar buttons are switched off before InitPage; the page acts only through its
            // own OK and cancel handlers.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            sWBBJDID = PageParam.GetRTrimString("WBBJDID");
            // An empty SELBJDID is replaced by a single space before it is bound to pBJDID.
            sSELBJDID = PageParam.GetRTrimString("SELBJDID").Equals("") ? " " : PageParam.GetRTrimString("SELBJDID");
            // Read raw and later passed to CMISproDataBase.GetWhereEqual to build the
            // XLWBBJDMX_DRHH condition.
            sDRHHList = PageParam.GetExtRawString("DRHHList");
            InitPage();
            // The combo box is filled only on the first request, not on postbacks such as the OK
            // click.
            if (!IsPostBack)
            { InitControl(); }
        }
        private void InitControl()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Clear();
            // Every branch starts from a single blank item, except WGCPBZ, which clears it again.
            cbxDefault.ClearItems();
            cbxDefault.Items.Add(new ListItem("", ""));
            DataSet ds = new DataSet();
            if (PageParam.ContainsKey("XLXHID"))
            {
                lblcbx.Text = "型号：";
                // Only XLXHB rows whose TYBZ is not 'Y' are offered, with null treated as 'N'
                // through isnull. The ID serves as both text and value.
                SQL.Add(" select XLXHB_XLXHID as ID,XLXHB_XLXHID as CODE from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID  ");
                ds = db.OpenDataSet(SQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        cbxDefault.Items.Add(new ListItem(ds.Tables[0].Rows[i]["CODE"].ToString().Trim(), ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
                }
                cbxDefault.ShowValue = false;
            }
            else if (PageParam.ContainsKey("XLBZID"))
            {
                lblcbx.Text = "标准：";
                SQL.Clear();
                // Lists the standards of XLXSCLQD rows whose XLXHID and XLGGID match an imported
                // XLWBBJDMX line of this WBBJDID, BJDID and DRHH selection. The length and WPID
                // conditions narrow the list further, and the constant PX of 0 sorts ahead of
                // XLBZ_PX.
                SQL.Add(" select  a.XLXSCLQD_XLBZID as ID,a.XLBZ_XLBZLXMC as CODE,a.PX from ");
                SQL.Add("   ( ");
                SQL.Add("       SELECT DISTINCT XLXSCLQD_XLBZID,XLBZ_XLBZLXMC,XLBZ_PX, 0 as PX FROM XLXSCLQD");
                SQL.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSCLQD_XLBZID  ");
                SQL.Add("       WHERE len(XLBZ_XLBZID) <10  and XLXSCLQD_WPID = 'ZZZZ' ");
                SQL.Add("    and exists( ");
                SQL.Add("           select 1 from XLWBBJDMX where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID and " + CMISproDataBase.GetWhereEqual("XLWBBJDMX_DRHH", sDRHHList));
                SQL.Add("               and XLWBBJDMX_XLXHID = XLXSCLQD.XLXSCLQD_XLXHID");
                SQL.Add("               and XLWBBJDMX_XLGGID = XLXSCLQD.XLXSCLQD_XLGGID");
                SQL.Add("               ) ");
                SQL.Add("   ) a ");
                SQL.Add("   order by PX,XLBZ_PX, ID ");
                SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                SQL.ParamByName("pBJDID").Value = sSELBJDID;
                ds = db.OpenDataSet(SQL);
                // Matched standards are listed first, marked (*), followed by every other XLBZ
                // standard not flagged DZSC='Y'. For example, if matches A and B come back and
                // XLBZ holds A, B and C, the list reads: blank, A|…(*), B|…(*), C|….
                if (ds.Tables[0].Rows.Count > 0)
                {
                    dicXLBZID.Clear();
                    SQL.Clear();
                    SQL.Add(" select XLBZ_XLBZID as ID,XLBZ_XLBZLXMC as CODE from XLBZ WHERE isnull(XLBZ_DZSC,'N') <> 'Y'  order by XLBZ_DZSC,XLBZ_PX, ID  ");
                    DataSet dsBZ = db.OpenDataSet(SQL);
                    if (dsBZ.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dsBZ.Tables[0].Rows.Count; i++)
                        {
                            // Dictionary.Add throws ArgumentException if two XLBZ rows trim to the
                            // same ID.
                            dicXLBZID.Add(dsBZ.Tables[0].Rows[i][0].ToString().Trim(), dsBZ.Tables[0].Rows[i][1].ToString().Trim());
                        }
                    }
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        cbxDefault.Items.Add(new ListItem(ds.Tables[0].Rows[i]["ID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["CODE"].ToString().Trim() + "(*)"
                            , ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
                        // Removing the matched ID keeps a standard from appearing twice, once
                        // marked and once plain.
                        if (dicXLBZID.ContainsKey(ds.Tables[0].Rows[i]["ID"].ToString().Trim()))
                        {
                            dicXLBZID.Remove(ds.Tables[0].Rows[i]["ID"].ToString().Trim());
                        }
                    }
                    foreach (KeyValuePair<string, string> kv in dicXLBZID)
                    {
                        cbxDefault.Items.Add(new ListItem(kv.Key + "|" + kv.Value, kv.Key));
                    }
                }
                else
                {
                    // With no matches, every XLBZ standard not flagged DZSC='Y' is listed unmarked
                    // as ID|name.
                    dicXLBZID.Clear();
                    SQL.Clear();
                    SQL.Add(" select XLBZ_XLBZID as ID,XLBZ_XLBZLXMC as CODE from XLBZ WHERE isnull(XLBZ_DZSC,'N') <> 'Y' order by XLBZ_DZSC,XLBZ_PX, ID  ");
                    DataSet dsBZ = db.OpenDataSet(SQL);
                    if (dsBZ.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dsBZ.Tables[0].Rows.Count; i++)
                        {
                            cbxDefault.Items.Add(new ListItem(dsBZ.Tables[0].Rows[i]["ID"].ToString().Trim() + "|" + dsBZ.Tables[0].Rows[i]["CODE"].ToString().Trim(), dsBZ.Tables[0].Rows[i]["ID"].ToString().Trim()));
                        }
                    }
                }
                cbxDefault.ShowValue = false;
            }
                else if (PageParam.ContainsKey("DYDJID"))
                {
                    lblcbx.Text = "电压等级：";
                    SQL.Clear();
                    // Follows the same pattern as the XLBZID branch for voltage grades taken from
                    // matching XLXSCLQD rows, ordered by XLDYDJB_XH.
                    SQL.Add(" select a.XLXSCLQD_DYDJID as ID, a.XLXSCLQD_DYDJID as CODE, a.XLDYDJB_XH,a.PX from  ");
                    SQL.Add("   ( ");
                    SQL.Add("       SELECT DISTINCT XLXSCLQD_DYDJID,XLDYDJB_XH,0 AS PX  FROM XLXSCLQD ");
                    SQL.Add("       LEFT JOIN XLDYDJB ON XLDYDJB_DYDJID = XLXSCLQD_DYDJID  ");
                    SQL.Add("       WHERE 1=1 and XLXSCLQD_WPID = 'ZZZZ' ");
                    SQL.Add("    and exists( ");
                    SQL.Add("           select 1 from XLWBBJDMX where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID and " + CMISproDataBase.GetWhereEqual("XLWBBJDMX_DRHH", sDRHHList));
                    SQL.Add("               and XLWBBJDMX_XLXHID = XLXSCLQD.XLXSCLQD_XLXHID");
                    SQL.Add("               and XLWBBJDMX_XLGGID = XLXSCLQD.XLXSCLQD_XLGGID");
                    SQL.Add("               ) ");
                    SQL.Add("    ) a ");
                    SQL.Add("    ORDER BY PX,XLDYDJB_XH ");
                    SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                    SQL.ParamByName("pBJDID").Value = sSELBJDID;
                    ds = db.OpenDataSet(SQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The remaining grades come from all of XLDYDJB with no filter, in XH
                        // order. For example, if G1 matches and the table holds G1 and G2, the
                        // list reads: blank, G1(*), G2. List.Remove drops only the first
                        // occurrence of a value.
                        lstDYDJID.Clear();
                        SQL.Clear();
                        SQL.Add(" select XLDYDJB_DYDJID from XLDYDJB order by XLDYDJB_XH ");
                        DataSet dsDYDJ = db.OpenDataSet(SQL);
                        if (dsDYDJ.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsDYDJ.Tables[0].Rows.Count; i++)
                            {
                                lstDYDJID.Add(dsDYDJ.Tables[0].Rows[i][0].ToString().Trim());
                            }
                        }
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            cbxDefault.Items.Add(new ListItem(ds.Tables[0].Rows[i]["ID"].ToString().Trim() + "(*)"
                           , ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
                            if (lstDYDJID.Contains(ds.Tables[0].Rows[i]["ID"].ToString().Trim()))
                            {
                                lstDYDJID.Remove(ds.Tables[0].Rows[i]["ID"].ToString().Trim());
                            }
                        }
                        foreach (string dydjid in lstDYDJID)
                        {
                            cbxDefault.Items.Add(new ListItem(dydjid, dydjid));
                        }
                    }
                    else
                    {
                        // With no matches, every XLDYDJB grade is listed unmarked in XH order.
                        lstDYDJID.Clear();
                        SQL.Clear();
                        SQL.Add(" select XLDYDJB_DYDJID from XLDYDJB order by XLDYDJB_XH ");
                        DataSet dsDydj = db.OpenDataSet(SQL);
                        if (dsDydj.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsDydj.Tables[0].Rows.Count; i++)
                            {
                                cbxDefault.Items.Add(new ListItem(dsDydj.Tables[0].Rows[i][0].ToString().Trim(), dsDydj.Tables[0].Rows[i][0].ToString().Trim()));
                            }
                        }
                    }
                    cbxDefault.ShowValue = false;
                }
                else if (PageParam.ContainsKey("XLYSID"))
                {
                    lblcbx.Text = "颜色：";
                    // SQL was cleared at the start and no other branch ran, so no further Clear is
                    // needed. The XLYSMC column is the text and the ID is the value, ordered by
                    // XSXH.
                    SQL.Add(" select XLYSB_XLYSID as ID,XLYSB_XLYSMC as CODE from XLYSB where 1=1 order by XLYSB_XSXH,ID  ");
                    ds = db.OpenDataSet(SQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            cbxDefault.Items.Add(new ListItem(ds.Tables[0].Rows[i]["CODE"].ToString().Trim(), ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
                    }
                    cbxDefault.ShowValue = false;
                }
                else if (PageParam.ContainsKey("WGCPBZ"))
                {
                    lblcbx.Text = "外购：";
                    // The items are cleared again, dropping the blank entry, so only the fixed
                    // choices Y and N remain.
                    cbxDefault.Tag = gtComboBox.DTagStates.Normal;
                    cbxDefault.ClearItems();
                    cbxDefault.Items.Add(new ListItem("外购", "Y"));
                    cbxDefault.Items.Add(new ListItem("非外购", "N"));
                    cbxDefault.ShowValue = false;
                }
        }
        protected void btnOK_Click(object sender, EventArgs e)
        {
            // Actions are queued on os and Execute is called last. The queue writes the chosen
            // value into the opener control named by the txtRet… parameter, clicks the opener's
            // btnRefresh… button, then closes this dialog.
            DialogOperationScript os = new DialogOperationScript(this);
            if (PageParam.ContainsKey("XLXHID"))
            {
                os.SetOwnerControlValue(PageParam.GetRTrimString("txtRetXLXHID"), cbxDefault.SelectedValue.Trim());
                os.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshXLXHID"));
            }
            else if (PageParam.ContainsKey("XLBZID"))
            {
                os.SetOwnerControlValue(PageParam.GetRTrimString("txtRetXLBZID"), cbxDefault.SelectedValue.Trim());
                os.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshXLBZID"));
            }
            else if (PageParam.ContainsKey("DYDJID"))
            {
                os.SetOwnerControlValue(PageParam.GetRTrimString("txtRetDYDJID"), cbxDefault.SelectedValue.Trim());
                os.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshDYDJID"));
            }
            else if (PageParam.ContainsKey("XLYSID"))
            {
                os.SetOwnerControlValue(PageParam.GetRTrimString("txtRetXLYSID"), cbxDefault.SelectedValue.Trim());
                os.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshXLYSID"));
            }
            else if (PageParam.ContainsKey("WGCPBZ"))
            {
                // Only the WGCPBZ case rejects an empty choice. It returns before CloseSelf, so
                // the dialog stays open. The other keys pass an empty value through when the blank
                // item is selected.
                if (cbxDefault.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("请选择外购标志！");
                    return;
                }
                os.SetOwnerControlValue(PageParam.GetRTrimString("txtRetWGCPBZ"), cbxDefault.SelectedValue.Trim());
                os.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshWGCPBZ"));
            }
            // If none of the five keys is present, the dialog just closes without touching the
            // opener.
            os.CloseSelf();
            os.Execute();
        }
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes without writing anything back to the opener.
            CloseWindow();
        }

        public MasterSingleCard Master
        {
            // Throws InvalidCastException if the master is not a MasterSingleCard; Page_Load uses
            // it before InitPage.
            get { return (MasterSingleCard)this.Page.Master; }
        }
    }
}

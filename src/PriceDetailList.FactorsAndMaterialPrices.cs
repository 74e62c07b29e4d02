/*
 * Handles the menu and button events of a price table's detail page. It fills the
 * adjustment-factor drop-down, turns factor and material-price menu picks into dialogs, and runs
 * sync, import and source-price checks against the DBERP database. Most handlers first resolve the
 * detail code (MXBH) and table ID (JGBID) from page fields, falling back to the query entity and
 * page parameters. They then read the table's header row in XLXSJGB and branch on its type (TJYS)
 * and base price source (JJLY). Dialogs get the client ID of btnRefresh or btnRefreshTB so the
 * grid can be reloaded afterwards, and btnCLJJ_MenuItemClick routes numbered menu picks to the
 * handlers.
 */
using System.Data;
using System.Collections.Generic;
using System.Web.UI;
using System;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPROAS.Contact;
using BraraRia.N_CONTROL;


namespace BraraRia.CableSalesQuote
{
    public partial class PriceDetailList : BraraRia.N_MODEL.Page.SingleGridBase
    {
        #region 私有字段
        //控件事件
        protected void btnPLSZ_OnDropDown(object sender, EventArgs e)
        {
            // The table ID is looked up in order: page field, then query condition, with a JGBID
            // page parameter overriding the query value.
            string sJGBID = txtJGBID.Value.Trim();
            if (sJGBID.Equals(""))
            {
                // InitEntityByCondition runs before CurQueryEntity is read, and every fallback in
                // this file keeps that order, so the JGBID field is taken from the entity as that
                // call leaves it.
                InitEntityByCondition();
                string sQryJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                // When both are present the page parameter wins, e.g. query JGBID "A" and
                // parameter "B" give "B". A blank parameter leaves the query value.
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID"))) sQryJGBID = PageParam.GetRTrimString("JGBID");
                sJGBID = sQryJGBID;
            }

            // Still empty after both fallbacks means no table was queried. The old nodes are kept
            // and only the message is shown.
            if (sJGBID.Equals(""))
            {
                ShowMessage("请先查询价格表！");
            }
            else
            {
                // The nodes are cleared first so that opening the drop-down again does not append
                // duplicate entries.
                btnPLSZ.Nodes.Clear();
                //取调整因子
                List<AdjustFactorInfo> zyzxxList = XLBJDUtils.GetPriceGroupProcessesSorted(sJGBID);
                // Nodes are added in the order the list returns them, so the menu order follows
                // that list.
                foreach (AdjustFactorInfo zyzxx in zyzxxList)
                {
                    // Factors without an adjustment type (TJYS) are left out of the menu.
                    if (string.IsNullOrEmpty(zyzxx.XLXSTZYZ_TJYS)) continue;
                    // The trimmed TJYS is what btnPLSZ_MenuItemClick compares against "1", "3",
                    // "4", "5" and "8". A factor with any other type still gets a node, but
                    // picking it opens nothing.
                    string TJYS = zyzxx.XLXSTZYZ_TJYS.Trim();
                    // sJGBID is overwritten with each factor's own price table ID. From here on
                    // the menu carries the factor's table, not the page's; the page's table is
                    // sent separately as XLJGBID.
                    sJGBID = zyzxx.XLXSTZYZ_JGBID.Trim();
                    // These fields are joined with commas below and split on commas when clicked,
                    // so each must hold no comma or the later positions would shift.
                    string YZMC = zyzxx.XLXSTZYZ_YZMC.Trim();
                    string JJFS = zyzxx.XLXSTZYZ_JJFS.Trim();
                    string YZID = zyzxx.XLXSTZYZ_YZID.Trim();
                    // Starts empty so that an unlisted JJFS leaves the display name bare, e.g.
                    // name "X" with an unknown method shows just "X".
                    string sDW = "";
                    // JD, KD and SX are shown with a percent suffix and JJ with a yuan suffix.
                    // Other methods get no suffix, e.g. name "X" with JD shows "X(%)".
                    switch (JJFS)
                    {
                        case "JD":
                            sDW = "(%)";
                            break;
                        case "JJ":
                            sDW = "(元)";
                            break;
                        case "KD":
                            sDW = "(%)";
                            break;
                        case "SX":
                            sDW = "(%)";
                            break;
                        default: break;
                    }
                    // Each menu value packs four comma-joined fields in the order TJYS, JGBID,
                    // factor name with unit, YZID. btnPLSZ_MenuItemClick reads them back by
                    // position [0]..[3], so both sides must keep this order.
                    btnPLSZ.Nodes.Add(new gtTreeNode(TJYS + "," + sJGBID + "," + YZMC + sDW + ","+YZID, YZMC + sDW));
                }

                // Reached only after a table ID was found and every factor was processed,
                // including when no node was added at all.
                MenuAreaUpdate();
            }
        }

        //调整因子
        protected void btnPLSZ_MenuItemClick(object sender, string ItemIndex)
        {
            // The four positions mirror how btnPLSZ_OnDropDown builds the node value. Index 1 is
            // the factor's table ID, which can differ from txtJGBID.
            string TJYS = ItemIndex.Split(',')[0];
            string sJGBID = ItemIndex.Split(',')[1];
            string YZMC = ItemIndex.Split(',')[2];
            string YZID = ItemIndex.Split(',')[3];

            // pageParam is set only inside a branch. A TJYS other than 1, 3, 4, 5 or 8 opens
            // nothing and shows no message.
            TPageParams pageParam;
            //条件:类型
            if (TJYS.Equals("1"))
            {
                // All five branches send the same six parameters and differ only in UrlPath and
                // the module number given to OpenFuncModuleDialog. XLJGBMC joins the page's ID and
                // name with '|', e.g. ID "P1" and name "Cu" give "P1|Cu".
                pageParam = new TPageParams();
                pageParam.UrlPath = "CLQDYZList.aspx";
                // JGBID carries the factor's table ID from the node value, while XLJGBID below
                // carries the page's own table from txtJGBID.
                pageParam.AddString("JGBID", sJGBID);
                pageParam.AddString("XLJGBID", txtJGBID.Value.Trim());
                pageParam.AddString("XLJGBMC", txtJGBID.Value.Trim()+"|"+txtJGBMC.Value.Trim());
                pageParam.AddString("XLJGBTJYZMC", YZMC);
                pageParam.AddString("TJYZID", YZID);
                // The client ID of btnRefreshTB is passed along with the request.
                pageParam.AddString("btnRefreshTBCID", btnRefreshTB.ClientID);
                OpenFuncModuleDialog(100860017, pageParam);//条件材料权对应列表
            }
            else if (TJYS.Equals("3"))
            {
                // Type 3 opens TZYZJJ3List.aspx with the same parameter set as type 1.
                pageParam = new TPageParams();
                pageParam.UrlPath = "TZYZJJ3List.aspx";
                pageParam.AddString("JGBID", sJGBID);
                pageParam.AddString("XLJGBID", txtJGBID.Value.Trim());
                pageParam.AddString("XLJGBMC", txtJGBID.Value.Trim() + "|" + txtJGBMC.Value.Trim());
                pageParam.AddString("XLJGBTJYZMC", YZMC);
                pageParam.AddString("TJYZID", YZID);
                pageParam.AddString("btnRefreshTBCID", btnRefreshTB.ClientID);
                OpenFuncModuleDialog(100860026, pageParam);//型材用量份额(8分位)批量维护
            }
            else if (TJYS.Equals("4"))
            {
                // Type 4 uses TZYZJJ4List.aspx, and only the page and module number change.
                pageParam = new TPageParams();
                pageParam.UrlPath = "TZYZJJ4List.aspx";
                pageParam.AddString("JGBID", sJGBID);
                pageParam.AddString("XLJGBID", txtJGBID.Value.Trim());
                pageParam.AddString("XLJGBMC", txtJGBID.Value.Trim() + "|" + txtJGBMC.Value.Trim());
                pageParam.AddString("XLJGBTJYZMC", YZMC);
                pageParam.AddString("TJYZID", YZID);
                pageParam.AddString("btnRefreshTBCID", btnRefreshTB.ClientID);
                OpenFuncModuleDialog(100860047, pageParam);//系数，8分位
            }
            else if (TJYS.Equals("5"))
            {
                // Type 5 follows the same pattern with TZYZJJ5List.aspx.
                pageParam = new TPageParams();
                pageParam.UrlPath = "TZYZJJ5List.aspx";
                pageParam.AddString("JGBID", sJGBID);
                pageParam.AddString("XLJGBID", txtJGBID.Value.Trim());
                pageParam.AddString("XLJGBMC", txtJGBID.Value.Trim() + "|" + txtJGBMC.Value.Trim());
                pageParam.AddString("XLJGBTJYZMC", YZMC);
                pageParam.AddString("TJYZID", YZID);
                pageParam.AddString("btnRefreshTBCID", btnRefreshTB.ClientID);
                OpenFuncModuleDialog(100860058, pageParam);//比例系数，8分位
            }
            else if (TJYS.Equals("8"))
            {
                // Type 8 follows the same pattern with TZYZJJ8List.aspx.
                pageParam = new TPageParams();
                pageParam.UrlPath = "TZYZJJ8List.aspx";
                pageParam.AddString("JGBID", sJGBID);
                pageParam.AddString("XLJGBID", txtJGBID.Value.Trim());
                pageParam.AddString("XLJGBMC", txtJGBID.Value.Trim() + "|" + txtJGBMC.Value.Trim());
                pageParam.AddString("XLJGBTJYZMC", YZMC);
                pageParam.AddString("TJYZID", YZID);
                pageParam.AddString("btnRefreshTBCID", btnRefreshTB.ClientID);
                OpenFuncModuleDialog(100860096, pageParam);//固定金额对应，12分位
            }

        }
        

        //材料价格
        protected void btnCLJJ_MenuItemClick(object sender, string ItemIndex)
        {
            // int.Parse throws on a non-numeric index. Numbers outside 1..5 are ignored.
            int iIndex = int.Parse(ItemIndex);
            // Cases 1, 2, 4 and 5 reuse the click handlers, so each runs its own ID resolution and
            // checks exactly as a button click would.
            switch (iIndex)
            {
                case 1:
                    // The handlers are called with null EventArgs. The shown handlers never read
                    // e.
                    btnTB_Click(sender, null);
                    break;
                case 2:
                    btnDR_Click(sender, null);
                    break;
                case 3:
                    // CheckCPJJ reads all its inputs from the page fields, so it takes neither
                    // sender nor arguments.
                    CheckCPJJ();
                    break;
                case 4:
                    btnACZBTD_Click(sender, null);
                    break;
                case 5:
                    btnSYSDC_Click(sender, null);
                    break;
                default:
                    break;
            }
        }

        protected void btnSYSDC_Click(object sender, EventArgs e)
        {
            // MXBH starts from DetailCodeField. It is replaced together with JGBID only when
            // txtJGBID is empty, so a filled txtJGBID is always paired with the field's MXBH.
            string sMXBH = DetailCodeField.Value.Trim();
            string sJGBID = txtJGBID.Value.Trim();
            // BJLY comes only from txtBJLY. The fallback below replaces MXBH and JGBID but never
            // BJLY.
            string sBJLY = txtBJLY.Value.Trim();
            if (sJGBID.Equals(""))
            {
                InitEntityByCondition();
                string sQryJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                string sQryMXBH = CurQueryEntity.FieldByName("MXBH").Value.Trim();
                // A JGBID page parameter replaces both JGBID and MXBH from the query entity, even
                // when the MXBH parameter is empty.
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                {
                    sQryJGBID = PageParam.GetRTrimString("JGBID");
                    sQryMXBH = PageParam.GetRTrimString("MXBH");
                }
                sMXBH = sQryMXBH;
                sJGBID = sQryJGBID;
            }
            // Checks run in this order: missing ID first, then the direct-import refusal, then the
            // header lookup.
            if (sJGBID.Equals(""))
            {
                ShowMessage("请先查询价格表！");
            }
            else if (sBJLY.Equals("D"))
            {
                // Tables whose BJLY is D (direct import) are refused before any database read.
                ShowMessage("直接导入类型的价格表不允许导入！");
            }
            else
            {
                // Both keys are bound as parameters (:pMXBH, :pJGBID), so the header row must
                // match the detail code and the table ID together.
                TDatabase DB_ERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQLStatement = new SqlBuilder(DB_ERP);
                SQLStatement.Clear();
                SQLStatement.Add("select XLXSJGB_TJYS,XLXSJGB_JGBIDS,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JSBLFS as JSBLFS,XLXSJGB_JJLY from XLXSJGB ");
                SQLStatement.Add(" where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
                SQLStatement.ParamByName("pMXBH").Value = sMXBH;
                SQLStatement.ParamByName("pJGBID").Value = sJGBID;
                // Only Rows[0] is read below, and any further matching rows are ignored.
                DataSet dsMXB = DB_ERP.OpenDataSet(SQLStatement);
                // When no header row matches MXBH and JGBID, nothing is opened and no message is
                // shown.
                if (dsMXB.Tables[0].Rows.Count > 0)
                {
                    string strJJLY = dsMXB.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim();
                    string strJGBIDS = dsMXB.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                    string sYXQS = dsMXB.Tables[0].Rows[0]["XLXSJGB_YXQS"].ToString().Trim();
                    string sYXQZ = dsMXB.Tables[0].Rows[0]["XLXSJGB_YXQZ"].ToString().Trim();
                    TPageParams tpPageParams = new TPageParams();
                    tpPageParams.UrlPath = "XLJGB_SYSDR.aspx";
                    tpPageParams.AddString("MXBH", sMXBH);
                    tpPageParams.AddString("JGBID", sJGBID);
                    // TJYS, the validity dates and JSBLFS are passed on as trimmed text, just as
                    // stored in the header row.
                    tpPageParams.AddString("TJYS", dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim());
                    tpPageParams.AddString("YXQS", sYXQS);
                    tpPageParams.AddString("YXQZ", sYXQZ);
                    tpPageParams.AddString("JSBLFS", dsMXB.Tables[0].Rows[0]["JSBLFS"].ToString().Trim());
                    // The BJU003 option value and the default XLBZID are fetched at click time and
                    // passed along unchanged.
                    tpPageParams.AddString("BJU003", GetOption("BJU003"));
                    tpPageParams.AddString("sDefaultXLBZID", XLBJDUtils.GetDefaultXLBZID());
                    // OpenDialogClickBtn takes btnRefresh's client ID, the same pairing that the
                    // batch import branch of btnDR_Click uses.
                    OpenDialogClickBtn(tpPageParams, btnRefresh.ClientID);
                }
            }
        }

        //调整费率
        protected void btnTZJLDW_Click(object sender, EventArgs e)
        {
            // FromJGBMX=Y is sent on every call, whatever the grid selection.
            TPageParams pageParam = new TPageParams();
            pageParam.UrlPath = "JGBML_YJFZInfo.aspx";
            pageParam.AddString("FromJGBMX", "Y");
            string sXHs = string.Empty;
            // With rows checked, only those rows' XH values are sent with PLSZAll=N. With nothing
            // checked, PLSZAll=Y and XHs stays empty.
            if (ContentGrid.CheckBox && !string.IsNullOrEmpty(ContentGrid.CheckedRowIndexs))
            {//批量修改
                pageParam.AddString("PLSZAll", "N");
                // CheckedRowIndexs is a comma-separated list of grid row positions, e.g. "0,2".
                string[] sAarray = ContentGrid.CheckedRowIndexs.Split(',');

                foreach (string s in sAarray)
                {
                    // Checked indexes are grid row positions, so each is mapped to its XH through
                    // DataKeys.
                    int iGridViewIndex = CMISproConvert.StrToInt(s.Trim());
                    // The grid's DataKeys must contain XLXSJGBMX_XH for this lookup to find a
                    // value.
                    sXHs = sXHs + ContentGrid.DataKeys[iGridViewIndex]["XLXSJGBMX_XH"].ToString().Trim() + ",";

                }
            }
            else
            {
                // Only the flag changes here, and sXHs is still sent below as an empty string.
                pageParam.AddString("PLSZAll", "Y");
            }
            // Drops the trailing separator, e.g. "3,7," becomes "3,7".
            sXHs = sXHs.TrimEnd(',');
            pageParam.AddString("XHs", sXHs);
            // Unlike the other handlers, JGBID here comes only from txtJGBID, with no fallback to
            // the query entity, so an empty field sends an empty ID.
            pageParam.AddString("JGBID", txtJGBID.Value.Trim());
            OpenDialog(pageParam);
        }

        //材料价格行情
        protected void btnCLJJ_OnClick(object sender, EventArgs e)
        {
            // MXBH and JGBID are resolved as in btnSYSDC_Click, but a direct-import BJLY is not
            // refused here. It is passed to the dialog instead.
            string sMXBH = DetailCodeField.Value.Trim();
            string sJGBID = txtJGBID.Value.Trim();
            string sBJLY = txtBJLY.Value.Trim();
            if (sJGBID.Equals(""))
            {
                InitEntityByCondition();
                string sQryJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                string sQryMXBH = CurQueryEntity.FieldByName("MXBH").Value.Trim();
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                {
                    sQryJGBID = PageParam.GetRTrimString("JGBID");
                    sQryMXBH = PageParam.GetRTrimString("MXBH");
                }
                sMXBH = sQryMXBH;
                sJGBID = sQryJGBID;
            }
            if (sJGBID.Equals(""))
            {
                ShowMessage("请先查询价格表！");
            }
            else
            {
                // This header query leaves out the validity dates, which this handler does not
                // send.
                TDatabase DB_ERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQLStatement = new SqlBuilder(DB_ERP);
                SQLStatement.Clear();
                SQLStatement.Add("select XLXSJGB_TJYS,XLXSJGB_JGBIDS,XLXSJGB_JSBLFS as JSBLFS,XLXSJGB_JJLY ");
                SQLStatement.Add("  from XLXSJGB ");
                SQLStatement.Add("  where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
                SQLStatement.ParamByName("pMXBH").Value = sMXBH;
                SQLStatement.ParamByName("pJGBID").Value = sJGBID;
                DataSet dsMXB = DB_ERP.OpenDataSet(SQLStatement);
                // A missing header row ends in the same message as an unknown type.
                if (dsMXB.Tables[0].Rows.Count > 0)
                {

                    // Types 0, 1 and 3 open the material market dialog. Type 2 instead lists the
                    // source tables' rows.
                    if (dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("0") ||
                        dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("1") ||
                        dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("3"))
                    {
                        // The market dialog is refused when the base price source (JJLY) is D.
                        if (!dsMXB.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim().Equals("D"))
                        {
                            TPageParams tpPageParams = new TPageParams();
                            tpPageParams.UrlPath = "XLJGB_CLJGTZList.aspx";
                            tpPageParams.Title = "价格表材料行情";
                            tpPageParams.AddString("MXBH", sMXBH);
                            // BJLY here is the page field's value, not one re-read from the header
                            // row.
                            tpPageParams.AddString("BJLY", sBJLY);
                            tpPageParams.AddString("TJYS", dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim());
                            tpPageParams.AddString("XLXSJGBMX_JGBIDS", dsMXB.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim());
                            tpPageParams.AddString("XLXSJGBMX_JGBID", sJGBID);
                            tpPageParams.AddString("JSBLFS", dsMXB.Tables[0].Rows[0]["JSBLFS"].ToString().Trim());
                            // The refresh button's client ID travels as a parameter here, whereas
                            // btnSYSDC_Click hands it to OpenDialogClickBtn.
                            tpPageParams.AddString("btnRefreshCID", btnRefresh.ClientID);
                            OpenDialog(tpPageParams);
                        }
                        else
                        {
                            ShowMessage("“基价来源”为“D|直接导入”不允许调整价格表行情！");
                        }
                    }
                    else if (dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("2"))
                    {
                        // Type 2 does not check JJLY. The dialog gets only the source table list
                        // and a marker whose key and value are the same string.
                        TPageParams tpPageParams = new TPageParams();
                        tpPageParams.UrlPath = "CX_JGBMXList.aspx";
                        tpPageParams.AddString("JGBIDS", dsMXB.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim());
                        tpPageParams.AddString("XLJGB_JGBMXList_JJ", "XLJGB_JGBMXList_JJ"); 
                        OpenDialog(tpPageParams);
                        
                    }
                    else
                    {
                        // Any type outside 0, 1, 2 and 3 ends here with the same message used when
                        // no header row exists.
                        ShowMessage("无可查看记录！");
                    }
                }

                else
                {
                    ShowMessage("无可查看记录！");
                }

            }
        }

        //材料同步
        protected void btnTB_Click(object sender, EventArgs e)
        {
            // The sync also reads JGCZBID and JGCZBBBID from their page fields, and these are
            // replaced from the query entity when txtJGBID is empty.
            string sMXBH = DetailCodeField.Value.Trim();
            string sJGBID = txtJGBID.Value.Trim();
            string sBJLY = txtBJLY.Value.Trim();
            string sCZBID = txtJGCZBID.Value.Trim();
            string sCZBBBID = txtJGCZBBBID.Value.Trim();
            if (sJGBID.Equals(""))
            {
                InitEntityByCondition();
                string sQryJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                string sQryMXBH = CurQueryEntity.FieldByName("MXBH").Value.Trim();
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                {
                    sQryJGBID = PageParam.GetRTrimString("JGBID");
                    sQryMXBH = PageParam.GetRTrimString("MXBH");
                }
                sMXBH = sQryMXBH;
                sJGBID = sQryJGBID;

                // Only the part before the first '|' is kept, e.g. "A01|名称" gives "A01". The
                // version ID is taken whole.
                sCZBID = CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0];
                sCZBBBID = CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim();
            }
            if (sJGBID.Equals(""))
            {
                ShowMessage("请先查询价格表！");
            }
            else if (CMISproDataBase.ExistsRecord("DBERP", string.Format(
                         "select 1 from XLXSJGB where XLXSJGB_JGBID = '{0}' and XLXSJGB_MXBH ='{1}' and (isnull(XLXSJGB_TJZT,' ') = 'W' or isnull(XLXSJGB_TJZT,' ') = 'J') ", sJGBID.Replace("'", "''"),
                             (sMXBH ?? "").Replace("'", "''"))))
            {
                ShowMessage("正在同步，无需重复执行！");
            }
            else if (sBJLY.Equals("D"))
            {
                ShowMessage("直接导入类型的价格表不允许同步！");
            }
            else
            {
                //从Option里面取出多少位小数。
                int iXSWS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));

                //小数位数只能是0-8
                if (iXSWS < 0)
                    iXSWS = 0;
                else if (iXSWS > 8)
                    iXSWS = 8;

                // iXSWS is now within 0..8, e.g. a BJU002 of 12 gives 8, -3 gives 0 and an empty
                // option gives 5. Every sync routine below receives it.
                TDatabase DB_ERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQLStatement = new SqlBuilder(DB_ERP);
                SQLStatement.Clear();
                SQLStatement.Add("select XLXSJGB_TJYS,XLXSJGB_JGBIDS,XLXSJGB_JSBLFS as JSBLFS,XLXSJGB_JJLY from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
                SQLStatement.ParamByName("pMXBH").Value = sMXBH;
                SQLStatement.ParamByName("pJGBID").Value = sJGBID;
                // This is the same header lookup as in the other handlers, and Rows[0] supplies
                // the type, the source list, JSBLFS and JJLY.
                DataSet dsMXB = DB_ERP.OpenDataSet(SQLStatement);
                // Without a header row, or with a type outside 0..3, the sync only shows a
                // message.
                if (dsMXB.Tables[0].Rows.Count > 0)
                {
                    // JJLY and JGBIDS are read once here because every type branch below uses them
                    // for the component copy check.
                    string strJJLY = dsMXB.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim();
                    string strJGBIDS = dsMXB.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();

                    //基价类型
                    if (dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("0") ||
                        dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("1"))
                    {
                        // The trace lines bracket the sync so its duration can be seen in the log.
                        Mac.MacLog.TraceFormat(string.Format("TBCLCB_1-Begin", new object[0]), new object[0]);
                        // SyncPriceTable gets the resolved codes, the two JGCZB IDs, the decimal
                        // places, JSBLFS, JJLY and the source list, and types 0 and 1 share this
                        // call.
                        SyncPriceTable(sMXBH, sJGBID, sCZBID, sCZBBBID, iXSWS, dsMXB.Tables[0].Rows[0]["JSBLFS"].ToString().Trim(), strJJLY, strJGBIDS);
                        Mac.MacLog.TraceFormat(string.Format("TBCLCB_1-End", new object[0]), new object[0]);
                        // Components are copied only after the sync, and only when the base price
                        // source is D and exactly one source table is listed (non-empty, no
                        // comma).
                        if (strJJLY.Equals("D") && !strJGBIDS.Equals("") && !strJGBIDS.Contains(",")) CopyPriceComponents(DB_ERP, sJGBID, strJGBIDS);
                    }
                    else if (dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("2"))
                    {
                        // Type 2 and type 3 share their routines with import, and the "TB"
                        // argument selects sync mode.
                        SyncOrImportFactoryPrice(DB_ERP, sMXBH, sJGBID, strJGBIDS, "TB", iXSWS, dsMXB.Tables[0].Rows[0]["JSBLFS"].ToString().Trim());
                        // The copy rule is the same as for types 0 and 1: JJLY must be D and
                        // JGBIDS must name one table, e.g. "T1" copies while "T1,T2" or "" does
                        // not.
                        if (strJJLY.Equals("D") && !strJGBIDS.Equals("") && !strJGBIDS.Contains(",")) CopyPriceComponents(DB_ERP, sJGBID, strJGBIDS);
                    }
                    else if (dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("3"))
                    {
                        SyncOrImportPrice(DB_ERP, sMXBH, sJGBID, strJGBIDS, "TB", iXSWS, dsMXB.Tables[0].Rows[0]["JSBLFS"].ToString().Trim());
                        // For type 3 the copy also runs only after its sync routine returns.
                        if (strJJLY.Equals("D") && !strJGBIDS.Equals("") && !strJGBIDS.Contains(",")) CopyPriceComponents(DB_ERP, sJGBID, strJGBIDS);
                    }
                    else
                    {
                        ShowMessage("无可查看记录！");
                    }
                }
                else
                {
                    ShowMessage("无可查看记录！");
                }
            }
        }
        

        //从文件导入材料单价
        protected void btnDR_Click(object sender, EventArgs e)
        {
            // Import resolves IDs like the others, but unlike sync it checks no running status
            // before it starts.
            string sMXBH = DetailCodeField.Value.Trim();
            string sJGBID = txtJGBID.Value.Trim();
            string sBJLY = txtBJLY.Value.Trim();
            if (sJGBID.Equals(""))
            {
                InitEntityByCondition();
                string sQryJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                string sQryMXBH = CurQueryEntity.FieldByName("MXBH").Value.Trim();
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                {
                    sQryJGBID = PageParam.GetRTrimString("JGBID");
                    sQryMXBH = PageParam.GetRTrimString("MXBH");
                }
                sMXBH = sQryMXBH;
                sJGBID = sQryJGBID;
            }
            if (sJGBID.Equals(""))
            {
                ShowMessage("请先查询价格表！");
            }
            else if (sBJLY.Equals("D"))
            {
                ShowMessage("直接导入类型的价格表不允许导入！");
            }
            else
            {
                //从Option里面取出多少位小数。
                int iXSWS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));

                //小数位数只能是0-8
                if (iXSWS < 0)
                    iXSWS = 0;
                else if (iXSWS > 8)
                    iXSWS = 8;

                // iXSWS has been clamped to 0..8 the same way as in btnTB_Click before this point.
                TDatabase DB_ERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQLStatement = new SqlBuilder(DB_ERP);
                SQLStatement.Clear();
                SQLStatement.Add("select XLXSJGB_TJYS,XLXSJGB_JGBIDS,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JSBLFS as JSBLFS,XLXSJGB_JJLY from XLXSJGB ");
                SQLStatement.Add(" where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
                SQLStatement.ParamByName("pMXBH").Value = sMXBH;
                SQLStatement.ParamByName("pJGBID").Value = sJGBID;
                DataSet dsMXB = DB_ERP.OpenDataSet(SQLStatement);
                if (dsMXB.Tables[0].Rows.Count > 0)
                {
                    //基价类型
                    if (dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("0") ||
                        dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("1"))
                    {
                        // Types 0 and 1 read all four header values up front, and the dates are
                        // only sent on to the dialogs.
                        string strJJLY = dsMXB.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim();
                        string strJGBIDS = dsMXB.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                        string sYXQS = dsMXB.Tables[0].Rows[0]["XLXSJGB_YXQS"].ToString().Trim();
                        string sYXQZ = dsMXB.Tables[0].Rows[0]["XLXSJGB_YXQZ"].ToString().Trim();
                        // For JJLY = D with no source tables, the import comes from an Excel
                        // dialog. With source tables, it is computed directly from them.
                        if (strJJLY.Equals("D"))
                        {
                            if (strJGBIDS.Equals(""))
                            {
                                TPageParams tpPageParams = new TPageParams();
                                tpPageParams.UrlPath = "XLJGB_DRInfo.aspx";
                                tpPageParams.Title = "导入Excel文件";
                                tpPageParams.AddString("JJLY", strJJLY);
                                tpPageParams.AddString("BJLY", sBJLY);
                                tpPageParams.AddString("YXQS", sYXQS);
                                tpPageParams.AddString("YXQZ", sYXQZ);
                                tpPageParams.AddString("MXBH", sMXBH);
                                // iXSWS is sent as text, and the dialog also gets the table name
                                // from txtJGBMC and btnRefresh's client ID.
                                tpPageParams.AddString("iXSWS", iXSWS.ToString().Trim());
                                tpPageParams.AddString("JSBLFS", dsMXB.Tables[0].Rows[0]["JSBLFS"].ToString().Trim());
                                tpPageParams.AddString("BJU003", GetOption("BJU003"));
                                tpPageParams.AddString("sDefaultXLBZID", XLBJDUtils.GetDefaultXLBZID());
                                tpPageParams.AddString("XLXSJGBMX_JGBID", sJGBID);
                                tpPageParams.AddString("XLXSJGBMX_JGBMC", txtJGBMC.Value.Trim());
                                tpPageParams.AddString("btnRefreshCID", btnRefresh.ClientID);
                                OpenDialog(tpPageParams);
                            }
                            else
                            {
                                Mac.MacLog.TraceFormat(string.Format("DRCLCB_1-Begin", new object[0]), new object[0]);
                                // ImportPriceBasis receives the source list as stored, which may
                                // name several tables. Only the component copy after it is limited
                                // to one.
                                ImportPriceBasis(DB_ERP, sMXBH, sJGBID, strJGBIDS, iXSWS, dsMXB.Tables[0].Rows[0]["JSBLFS"].ToString().Trim());
                                Mac.MacLog.TraceFormat(string.Format("DRCLCB_1-End", new object[0]), new object[0]);
                                // This branch already has JJLY = D and a non-empty JGBIDS, so only
                                // the single-source check remains before copying components.
                                if (!strJGBIDS.Contains(",")) CopyPriceComponents(DB_ERP, sJGBID, strJGBIDS);
                            }
                        }
                        else
                        {
                            // Any other price source opens the batch import list, and btnRefresh
                            // is clicked when that list closes.
                            TPageParams tpPageParams = new TPageParams();
                            // This branch does not look at JGBIDS, so any source other than D
                            // opens the list even when source tables are set.
                            tpPageParams.UrlPath = "XLJGB_PLDRList.aspx";
                            tpPageParams.AddString("MXBH", sMXBH);
                            tpPageParams.AddString("JGBID", sJGBID);
                            tpPageParams.AddString("TJYS", dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim());
                            tpPageParams.AddString("YXQS", sYXQS);
                            tpPageParams.AddString("YXQZ", sYXQZ);
                            tpPageParams.AddString("JSBLFS", dsMXB.Tables[0].Rows[0]["JSBLFS"].ToString().Trim());
                            OpenDialogClickBtn(tpPageParams, btnRefresh.ClientID);
                        }
                    }
                    //级差
                    else if (dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("2"))
                    {
                        string strJJLY = dsMXB.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim();
                        string strJGBIDS = dsMXB.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                        // The "DR" argument selects import mode in the routine that sync also
                        // uses.
                        SyncOrImportFactoryPrice(DB_ERP, sMXBH, sJGBID, strJGBIDS, "DR", iXSWS, dsMXB.Tables[0].Rows[0]["JSBLFS"].ToString().Trim());
                        // The same single-source copy rule applies after the type 2 import.
                        if (strJJLY.Equals("D") && !strJGBIDS.Equals("") && !strJGBIDS.Contains(",")) CopyPriceComponents(DB_ERP, sJGBID, strJGBIDS);
                    }
                    //分级
                    else if (dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("3"))
                    {
                        string strJJLY = dsMXB.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim();
                        string strJGBIDS = dsMXB.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                        // "DR" selects import mode for type 3 as well, mirroring the type 2 call.
                        SyncOrImportPrice(DB_ERP, sMXBH, sJGBID, strJGBIDS, "DR", iXSWS, dsMXB.Tables[0].Rows[0]["JSBLFS"].ToString().Trim());
                        if (strJJLY.Equals("D") && !strJGBIDS.Equals("") && !strJGBIDS.Contains(",")) CopyPriceComponents(DB_ERP, sJGBID, strJGBIDS);
                    }
                    else
                    {
                        ShowMessage("无可查看记录！");
                    }
                }
                else
                {
                    ShowMessage("无可查看记录！");
                }
            }
        }

        //检查所依价格表表价
        private void CheckCPJJ()
        {
            // The check resolves IDs like the click handlers, but it only runs selects and shows a
            // message. It writes nothing.
            string sMXBH = DetailCodeField.Value.Trim();
            string sJGBID = txtJGBID.Value.Trim();
            string sBJLY = txtBJLY.Value.Trim();
            if (sJGBID.Equals(""))
            {
                InitEntityByCondition();
                string sQryJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                string sQryMXBH = CurQueryEntity.FieldByName("MXBH").Value.Trim();
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                {
                    sQryJGBID = PageParam.GetRTrimString("JGBID");
                    sQryMXBH = PageParam.GetRTrimString("MXBH");
                }
                sMXBH = sQryMXBH;
                sJGBID = sQryJGBID;
            }
            if (sJGBID.Equals(""))
            {
                ShowMessage("请先查询价格表！");
            }
            else if (sBJLY.Equals("D"))
            {
                // Direct-import tables have no source table, so there is nothing to compare.
                ShowMessage("直接导入类型的价格表无所依价格表，不用检查！");
            }
            else
            {
                TDatabase DB_ERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQLStatement = new SqlBuilder(DB_ERP);
                SQLStatement.Clear();
                SQLStatement.Add("select XLXSJGB_TJYS,XLXSJGB_JGBIDS,XLXSJGB_YXQS,XLXSJGB_YXQZ from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
                SQLStatement.ParamByName("pMXBH").Value = sMXBH;
                SQLStatement.ParamByName("pJGBID").Value = sJGBID;
                DataSet dsMXB = DB_ERP.OpenDataSet(SQLStatement);
                if (dsMXB.Tables[0].Rows.Count > 0)
                {
                    if (dsMXB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("2"))
                    {
                        // Only tables of type 2 are compared against their source tables. Every
                        // other type gets the "no source table" message.
                        SQLStatement.Clear();
                        // Rows of this table (a) are kept only when a matching row exists in one
                        // of the source tables (b).
                        SQLStatement.Add("select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID,XLXSJGBMX_XLBZID from XLXSJGBMX a");
                        SQLStatement.Add(" where a.XLXSJGBMX_JGBID=:pJGBID");
                        // The filter on b's table ID is built by CMISproDataBase.GetWhereEqual
                        // from the header's JGBIDS text.
                        SQLStatement.Add(@" and exists(select 1 from XLXSJGBMX b where "
                            + CMISproDataBase.GetWhereEqual("b.XLXSJGBMX_JGBID", dsMXB.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim()));
                        SQLStatement.Add("             and b.XLXSJGBMX_XLXHID=a.XLXSJGBMX_XLXHID and b.XLXSJGBMX_XLGGID=a.XLXSJGBMX_XLGGID and b.XLXSJGBMX_XLBZID=a.XLXSJGBMX_XLBZID");
                        // A row is reported when a source row with the same XLXHID, XLGGID, XLBZID
                        // and DYDJID has an HSBJ that differs from this row's HSJJ.
                        SQLStatement.Add("             and b.XLXSJGBMX_DYDJID=a.XLXSJGBMX_DYDJID and b.XLXSJGBMX_HSBJ<>a.XLXSJGBMX_HSJJ ");
                        SQLStatement.Add(@"           )");
                        // Sorting by JGBID and then XH makes the example the mismatch with the
                        // lowest XH, e.g. of XH 4 and 9 the message shows the keys of XH 4.
                        SQLStatement.Add(" order by XLXSJGBMX_JGBID,XLXSJGBMX_XH");
                        // The same SqlBuilder is reused after Clear, so pJGBID is bound again for
                        // the new statement.
                        SQLStatement.ParamByName("pJGBID").Value = sJGBID;

                        DataSet dsDJXLXSJGBMX = DB_ERP.OpenDataSet(SQLStatement);
                        // Only the first mismatching row is shown as an example, not the full
                        // list.
                        if (dsDJXLXSJGBMX.Tables[0].Rows.Count > 0)
                        {
                            // The example shows the first mismatch as XLXHID, XLGGID, DYDJID,
                            // XLBZID.
                            ShowMessage(string.Format("存在基价与所依价格表表价的记录，比如："
                                + dsDJXLXSJGBMX.Tables[0].Rows[0]["XLXSJGBMX_XLXHID"].ToString().Trim() + "," + dsDJXLXSJGBMX.Tables[0].Rows[0]["XLXSJGBMX_XLGGID"].ToString().Trim() + ","
                                + dsDJXLXSJGBMX.Tables[0].Rows[0]["XLXSJGBMX_DYDJID"].ToString().Trim() + "," + dsDJXLXSJGBMX.Tables[0].Rows[0]["XLXSJGBMX_XLBZID"].ToString().Trim()));
                        }
                        else
                            ShowMessage("基价与所依价格表表价一致，检查完毕！");
                    }

                    else
                        ShowMessage("无所依价格表，不用检查！");
                }
                else
                {
                    // A missing header row gives the same message as in the sync and import
                    // handlers.
                    ShowMessage("无可查看记录！");
                }
            }
        }

        #endregion
    }
}

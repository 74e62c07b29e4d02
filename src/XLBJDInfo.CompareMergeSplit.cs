/*
 * Handlers behind a quotation page's buttons and its btnBDBJ drop-down menu, all keyed by the
 * quote ID in txtBJDID and working against the DBERP database. One handler writes a KHWLID value
 * into the quote's detail rows in XLXSBJDMX. Others open dialogs and pass them flags taken from
 * the category record that XLBJDUtils.GetBJFLXX returns for CategoryCombo. btnBDBJ_DropDown
 * rebuilds the menu under up to three parent nodes, BDBJ, HBBJ and CFBJ, with child nodes for
 * linked quote IDs. btnBDBJ_MenuItemClick can then only route values that the drop-down has
 * already put into the node tree. SetBDBJRecord seeds XLXSBJDBDMX through InsBDMXRecord before it
 * opens the compare list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.Component;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo:BDOBillBase
    {
        #region 2015年11月26日15:23:23 整理后 按照钮顺序
     
        /// <summary>
        /// Writes txtPLSZKHWLID into the detail rows of the current quote. In selective mode ("N")
        /// only the checked grid rows are updated, and it returns without writing anything when no
        /// usable row is checked. In any other mode every detail row of the quote is updated.
        /// </summary>
        protected void btnRefreshKHWL_Click(object sender, EventArgs e)
        {
            String xhs = "";
            // Any value other than "N", including an empty one, skips row filtering, so xhs stays
            // empty and the update below touches every detail row of the quote.
            if (txtPLSZAll.Value.Trim().Equals("N"))
            {
                // In selective mode, a grid without checkboxes or with nothing checked leaves
                // nothing to update, so the handler exits before building SQL.
                if (!grdQuotationItems.CheckBox || String.IsNullOrEmpty(grdQuotationItems.CheckedRows))
                {
                    return;
                }
                String rows = grdQuotationItems.CheckedRows;
                // CheckedRows is split on commas and each entry is converted to a row index used
                // to read that row's XLXSBJDMX_XH.
                String[] hang = rows.Split(',');
                foreach (String s in hang)
                {
                    int l = CMISproConvert.StrToInt(s.Trim());
                    String sXLXSBJDMX_XH = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", l);
                    // Empty and "0" XH values are skipped. For example, checked rows holding "5",
                    // "0" and "7" build "5,7," here, which becomes "5,7" after TrimEnd.
                    if (!sXLXSBJDMX_XH.Equals("") && !sXLXSBJDMX_XH.Equals("0"))
                    {
                        xhs += sXLXSBJDMX_XH + ",";
                    }
                }
                xhs = xhs.TrimEnd(',');
                // This return is required. If every checked row was skipped and the code carried
                // on, the empty xhs would drop the XH condition and update every row of the quote
                // instead of none.
                if (xhs.Trim().Equals(""))
                {
                    return;
                }
            }
            //更新报价明细的客户物流
            TDatabase w_oDataBase = TContextDatabases.GetDatabase("DBERP");
            // A single UPDATE sets the KHWLID along with the maintainer name, maintainer ID and
            // maintenance time from the current session.
            SqlBuilder w_oSQL = new SqlBuilder(w_oDataBase);
            w_oSQL.Clear();
            w_oSQL.Add("update XLXSBJDMX set  ");
            w_oSQL.Add("   XLXSBJDMX_KHWLID= :pXLXSBJDMX_KHWLID, ");
            w_oSQL.Add("   XLXSBJDMX_WHR= :pWHR, XLXSBJDMX_WHRID=:pWHRID,XLXSBJDMX_WHSJ = :pWHSJ ");
            // "where 1 = 1" lets the optional XH condition below be appended with a plain " and ",
            // whether or not it is present.
            w_oSQL.Add("   where 1 = 1 and XLXSBJDMX_BJDID=:pXLXSBJDMX_BJDID ");
            // The XH restriction is appended only when xhs is non-empty, which happens only in
            // selective mode.
            if (!xhs.Trim().Equals(""))
                w_oSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", xhs));
            w_oSQL.ParamByName("pXLXSBJDMX_BJDID").Value = txtBJDID.Text.Trim();
            w_oSQL.ParamByName("pXLXSBJDMX_KHWLID").Value = txtPLSZKHWLID.Value.Trim();
            w_oSQL.ParamByName("pWHR").Value = CurSession.UserName;
            w_oSQL.ParamByName("pWHRID").Value = CurSession.UserId;
            // The maintenance time comes from DateTime.Now, which is the web server's local clock
            // and not the database clock.
            w_oSQL.ParamByName("pWHSJ").Value = DateTime.Now;
            w_oDataBase.ExecSQL(w_oSQL);

        }


        /// <summary>
        /// Opens XLXSBJ_AFZNRDR.aspx as module 100860125. It passes the quote ID, the selected
        /// category and the BJU003, BJU002 and BJU018 options, and hands over the client ID of
        /// btnRefreshOper.
        /// </summary>
        protected void btnDRCS_Click(object sender, EventArgs e)
        {
            TPageParams v_oParams;
            v_oParams = new TPageParams();
            v_oParams.CallAction = TPageCallAction.Dialog;
            v_oParams.UrlPath = "XLXSBJ_AFZNRDR.aspx";
            v_oParams.AddString("BJDID", txtBJDID.Text.Trim());
            v_oParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
            v_oParams.AddString("BJU003", GetOption("BJU003"));
            v_oParams.AddString("BJU002", GetOption("BJU002"));
            v_oParams.AddString("BJU018", GetOption("BJU018"));
            OpenModuleDialog(100860125, v_oParams, btnRefreshOper.ClientID);

       }


        //报价录入
        protected void btnBJLR_Click(object sender, EventArgs e)
        {
            // The category record supplies every Y/N flag and code passed below. Boolean flags are
            // converted to "Y"/"N" because TPageParams.AddString takes strings.
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            // The HidJSLMList value depends on the category and on whether each of the three
            // hidden fields IsXJY, IsSJY and IsHJY holds exactly "Y".
            String HidJSLMList = XLBJDUtils.GetHidJSLMList(CategoryCombo.SelectedValue.Trim(),
                IsXJY.Value.Equals("Y"),
                IsSJY.Value.Equals("Y"),
                IsHJY.Value.Equals("Y"));
            TPageParams v_oParams;
            v_oParams = new TPageParams();
            v_oParams.CallAction = TPageCallAction.Dialog;
            v_oParams.UrlPath = "XLBJD_BJLRList.aspx";
            v_oParams.AddString("BJDID", txtBJDID.Text.Trim());
            v_oParams.AddString("JCLLX", bjflxx.XLXSBJFL_BJJCLLX);
            v_oParams.AddString("LJJCLLX", bjflxx.XLXSBJFL_LJJCLLX);
            v_oParams.AddString("XSBJDHQLJ", bjflxx.XSBJDHQLJ() ? "Y" : "N");
            v_oParams.AddString("XSLJ", bjflxx.XSLJ() ? "Y" : "N");
            v_oParams.AddString("XSJCL", bjflxx.XSJCL() ? "Y" : "N");
            v_oParams.AddString("XSLJJCL", bjflxx.XSLJJCL() ? "Y" : "N");
            v_oParams.AddString("XSJSJ", bjflxx.XSJSJ() ? "Y" : "N");
            v_oParams.AddString("XSJGBBJJCE", bjflxx.XSJGBBJJCEChecked() ? "Y" : "N");
            v_oParams.AddString("XSZDXJ", bjflxx.XLXSBJFL_XSZDXJ);
            v_oParams.AddString("ZDXJJCLLX", bjflxx.XLXSBJFL_ZDXJJCLLX);
            v_oParams.AddString("JGBBJBM", bjflxx.XLXSBJFL_JGBBJBM);
            v_oParams.AddString("BJDHQLJBM", bjflxx.XLXSBJFL_BJDHQLJBM);
            v_oParams.AddString("BJBM", bjflxx.XLXSBJFL_BJBM);
            v_oParams.AddString("XSBJLJJCL", bjflxx.XSBJLJJCL() ? "Y" : "N");
            v_oParams.AddString("HidJSLMList", HidJSLMList);
            // btnAGXJLUHZ_Click opens the same module 100860008 with the same parameters and adds
            // an XHList of checked rows.
            OpenModuleDialog(100860008, v_oParams);
        }

        /// <summary>
        /// Opens the same XLBJD_BJLRList.aspx dialog as btnBJLR_Click and adds XHList, built from
        /// the checked grid rows. It has no early return, so when nothing is checked the dialog
        /// still opens with an empty XHList.
        /// </summary>
        protected void btnAGXJLUHZ_Click(object sender, EventArgs e)
        {
            String xhs = "";
            if (grdQuotationItems.CheckBox && !String.IsNullOrEmpty(grdQuotationItems.CheckedRows))
            {
                String rows = grdQuotationItems.CheckedRows;
                String[] hang = rows.Split(',');
                foreach (String s in hang)
                {
                    int l = CMISproConvert.StrToInt(s.Trim());
                    String gridXH = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", l);
                    // Only null or empty XH values are skipped here. Unlike btnRefreshKHWL_Click,
                    // "0" is kept, so checked rows holding "0" and "4" give XHList "0,4".
                    if (!String.IsNullOrEmpty(gridXH))
                    {
                        xhs += gridXH + ",";
                    }
                }
                xhs = xhs.TrimEnd(',');
            }
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            string HidJSLMList = XLBJDUtils.GetHidJSLMList(CategoryCombo.SelectedValue.Trim(),
                                                           IsXJY.Value.Equals("Y"),
                                                           IsSJY.Value.Equals("Y"),
                                                           IsHJY.Value.Equals("Y"));
            TPageParams v_oParams;
            v_oParams = new TPageParams();
            v_oParams.CallAction = TPageCallAction.Dialog;
            v_oParams.UrlPath = "XLBJD_BJLRList.aspx";
            v_oParams.AddString("BJDID", txtBJDID.Text.Trim());
            v_oParams.AddString("XHList", xhs);
            v_oParams.AddString("JCLLX", bjflxx.XLXSBJFL_BJJCLLX);
            v_oParams.AddString("LJJCLLX", bjflxx.XLXSBJFL_LJJCLLX);
            v_oParams.AddString("XSBJDHQLJ", bjflxx.XSBJDHQLJ() ? "Y" : "N");
            v_oParams.AddString("XSLJ", bjflxx.XSLJ() ? "Y" : "N");
            v_oParams.AddString("XSJCL", bjflxx.XSJCL() ? "Y" : "N");
            v_oParams.AddString("XSLJJCL", bjflxx.XSLJJCL() ? "Y" : "N");
            v_oParams.AddString("XSJSJ", bjflxx.XSJSJ() ? "Y" : "N");
            v_oParams.AddString("XSJGBBJJCE", bjflxx.XSJGBBJJCEChecked() ? "Y" : "N");
            v_oParams.AddString("XSZDXJ", bjflxx.XLXSBJFL_XSZDXJ);
            v_oParams.AddString("ZDXJJCLLX", bjflxx.XLXSBJFL_ZDXJJCLLX);
            v_oParams.AddString("JGBBJBM", bjflxx.XLXSBJFL_JGBBJBM);
            v_oParams.AddString("BJDHQLJBM", bjflxx.XLXSBJFL_BJDHQLJBM);
            v_oParams.AddString("BJBM", bjflxx.XLXSBJFL_BJBM);
            v_oParams.AddString("XSBJLJJCL", bjflxx.XSBJLJJCL() ? "Y" : "N");
            v_oParams.AddString("HidJSLMList", HidJSLMList);
            OpenModuleDialog(100860008, v_oParams);
        }

        /// <summary>
        /// Rebuilds the btnBDBJ menu each time it drops down. Nodes are cleared first so that
        /// repeated drops do not duplicate entries. The BDBJ group depends on module permission
        /// 100860042, while the HBBJ and CFBJ groups depend on the workflow and edit check.
        /// </summary>
        protected void btnBDBJ_DropDown(object sender,EventArgs e)
        {
            TDatabase w_oDataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder w_oSQL = new SqlBuilder(w_oDataBase);
            w_oSQL.Clear();
            DataSet ds = new DataSet();

            String sBJDID = txtBJDID.Text.Trim();
            Dictionary<String, String> dic = new Dictionary<string, string> { };
            String sBDBJDID = "";
            String sHeader = "";
            btnBDBJ.Nodes.Clear();
            //比对报价明细
                if (CheckModule("100860042"))
                {
                    btnBDBJ.Nodes.Add(new gtTreeNode("BDBJ", "比对报价"));
                    w_oSQL.Clear();
                    w_oSQL.Add("select  distinct XLXSBJDBDMX_BDBJDID from XLXSBJDBDMX ");
                    // The isnull(..., ' ') <> ' ' test drops null and blank compare IDs, including
                    // the ' ' placeholder written by InsBDMXRecord. Distinct and descending order
                    // give one child per compare ID, highest first.
                    w_oSQL.Add("where XLXSBJDBDMX_BJDID=:pBJDID and  isnull(XLXSBJDBDMX_BDBJDID,' ') <> ' ' ");
                    w_oSQL.Add("order by XLXSBJDBDMX_BDBJDID desc ");
                    w_oSQL.ParamByName("pBJDID").Value = sBJDID; 
                    ds = w_oDataBase.OpenDataSet(w_oSQL);
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        sBDBJDID = ds.Tables[0].Rows[i]["XLXSBJDBDMX_BDBJDID"].ToString().Trim();
                        sHeader = sBDBJDID;
                        // Each child uses the compare ID as both its value and its caption, under
                        // the parent value "BDBJ". btnBDBJ_MenuItemClick relies on that non-empty
                        // parent to open the linked quote.
                        btnBDBJ.Nodes.Add(new gtTreeNode(sBDBJDID, sHeader, "BDBJ"));
                    }
                }

            //合并报价或拆分报价
            if ( _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && entity.CanEdit())
            {
                // The HBBJ and CFBJ groups are built only when ",userId," occurs in the workflow's
                // Awaiter string and entity.CanEdit() is true. The Awaiter string is therefore
                // expected to be comma-delimited with commas at both ends, or the first and last
                // user IDs would not match.
                btnBDBJ.Nodes.Add(new gtTreeNode("HBBJ", "合并报价"));
                // dic is shared by both groups and cleared before each one. Marker "1" means the
                // ID comes from this quote's own YBJDIDS list, and marker "2" means another
                // quote's YBJDIDS list contains this quote.
                dic.Clear();
                w_oSQL.Clear();
                w_oSQL.Add("select XLXSBJD_YBJDIDS as BJDID from XLXSBJD where XLXSBJD_BJDID=:pBJDIDA and XLXSBJD_ZT='H'");
                w_oSQL.ParamByName("pBJDIDA").Value = sBJDID;
                ds = w_oDataBase.OpenDataSet(w_oSQL);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    sBDBJDID = ds.Tables[0].Rows[i]["BJDID"].ToString().Trim();
                    // YBJDIDS holds a comma list, and RemoveEmptyEntries drops blanks. For
                    // example, "A1,,B2," yields A1 and B2.
                    String[] ybids=sBDBJDID.Trim().Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int j = 0; j < ybids.Length; j++)
                    {
                        // Dictionary.Add throws on a duplicate key, so ContainsKey guards it. The
                        // first marker wins, which means an ID found in both queries keeps "1".
                        if (!dic.ContainsKey(ybids[j]))
                        {
                            dic.Add(ybids[j], "1"); 
                        }
                    }
                }
                
                w_oSQL.Clear();
                // Wrapping YBJDIDS in commas and matching "%,ID,%" makes only whole entries match.
                // For example, YBJDIDS "B10,B2" becomes ",B10,B2,", which matches ID B2 but not
                // B1. rtrim keeps padding from separating the last ID from the closing comma.
                w_oSQL.Add(" select XLXSBJD_BJDID as BJDID from XLXSBJD where ','||rtrim(isnull(XLXSBJD_YBJDIDS,' '))||',' like :pBJDIDB and XLXSBJD_ZT='H' ");
                w_oSQL.ParamByName("pBJDIDB").Value = "%," + sBJDID + ",%";
                ds = w_oDataBase.OpenDataSet(w_oSQL);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    sBDBJDID = ds.Tables[0].Rows[i]["BJDID"].ToString().Trim();
                    if (!dic.ContainsKey(sBDBJDID))
                    {
                        dic.Add(sBDBJDID, "2");
                    }
                }
                foreach (KeyValuePair<String,String> kvp in dic)
                {
                    // Source entries (marker "1") get the caption prefix "源自：" before the ID,
                    // while other entries show only the ID. Both kinds take the parent value of
                    // their group.
                    if (kvp.Value.Equals("1"))
                    {
                        btnBDBJ.Nodes.Add(new gtTreeNode(kvp.Key, "源自：" + kvp.Key, "HBBJ"));
                    }
                    else
                    {
                        btnBDBJ.Nodes.Add(new gtTreeNode(kvp.Key, kvp.Key, "HBBJ"));
                    }
                }

                // The CFBJ group repeats the same two lookups as HBBJ, but filters on status 'C'
                // instead of 'H'.
                btnBDBJ.Nodes.Add(new gtTreeNode("CFBJ", "拆分报价"));
                dic.Clear();
                w_oSQL.Clear();
                w_oSQL.Add("select XLXSBJD_YBJDIDS as BJDID from XLXSBJD where XLXSBJD_BJDID=:pBJDIDA and XLXSBJD_ZT='C'");
                w_oSQL.ParamByName("pBJDIDA").Value = sBJDID;
                ds = w_oDataBase.OpenDataSet(w_oSQL);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    sBDBJDID = ds.Tables[0].Rows[i]["BJDID"].ToString().Trim();
                    String[] ybids = sBDBJDID.Trim().Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int j = 0; j < ybids.Length; j++)
                    {
                        if (!dic.ContainsKey(ybids[j]))
                        {
                            dic.Add(ybids[j], "1");
                        }
                    }
                }

                w_oSQL.Clear();
                w_oSQL.Add("select XLXSBJD_BJDID as BJDID  from XLXSBJD where ','||rtrim(isnull(XLXSBJD_YBJDIDS,' '))||',' like :pBJDIDB and XLXSBJD_ZT='C' ");
                w_oSQL.ParamByName("pBJDIDB").Value = "%," + sBJDID + ",%";
                ds = w_oDataBase.OpenDataSet(w_oSQL);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    sBDBJDID = ds.Tables[0].Rows[i]["BJDID"].ToString().Trim();
                    if (!dic.ContainsKey(sBDBJDID))
                    {
                        dic.Add(sBDBJDID, "2");
                    }
                }
                foreach (KeyValuePair<String, String> kvp in dic)
                {
                    if (kvp.Value.Equals("1"))
                    {
                        btnBDBJ.Nodes.Add(new gtTreeNode(kvp.Key, "源自：" + kvp.Key, "CFBJ"));
                    }
                    else
                    {
                        btnBDBJ.Nodes.Add(new gtTreeNode(kvp.Key, kvp.Key, "CFBJ"));
                    }
                }
            }

            // MenuAreaUpdate runs after all nodes are added. It also runs when only the BDBJ
            // group, or no group at all, was built.
            MenuAreaUpdate();
        }

       /// <summary>
       /// Routes a menu click by looking up the node whose value is sValue. A child node, one whose
       /// FatherValue is non-empty, opens that linked quote in XLBJDInfo.aspx. A parent node either
       /// runs SetBDBJRecord for BDBJ or opens module 100860069 for HBBJ and CFBJ.
       /// </summary>
       protected void btnBDBJ_MenuItemClick(object sender, System.String sValue)
        {
             gtTreeNode nodeT =btnBDBJ.Nodes.getTreeNodeByValue(sValue);
             TDatabase w_oDataBase = TContextDatabases.GetDatabase("DBERP");
             SqlBuilder w_oSQL = new SqlBuilder(w_oDataBase);
            String FatherText;
            String FatherValue;
            String sBJDID;


            //点子节点打开信息
            if (nodeT.FatherValue!="") 
            {
                FatherText = nodeT.FatherValue;
                FatherValue = nodeT.Value;
                // A child node's value is the linked quote ID, and its WFID and WFINST are read so
                // the dialog can open the quote inside its workflow.
                sBJDID = FatherValue;
                String sWFID = "";
                String sWFINST = "";
                w_oSQL.Clear();
                w_oSQL.Add(" SELECT XLXSBJD_BJDID,XLXSBJD_WFID,XLXSBJD_WFINST FROM XLXSBJD WHERE XLXSBJD_BJDID = :pBJDID ");
                w_oSQL.ParamByName("pBJDID").Value = sBJDID;
                DataSet ds = w_oDataBase.OpenDataSet(w_oSQL);        
                // If the linked quote has no row, WFID and WFINST stay empty strings and the
                // dialog still opens.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    sWFID = ds.Tables[0].Rows[0]["XLXSBJD_WFID"].ToString().Trim();
                    sWFINST = ds.Tables[0].Rows[0]["XLXSBJD_WFINST"].ToString().Trim();
                }
                TPageParams paramsT = new TPageParams();
                paramsT.UrlPath = "XLBJDInfo.aspx";
                paramsT.AddString("XLXSBJD_BJDID",sBJDID );
                paramsT.AddString("WFID", sWFID);
                paramsT.AddString("WFINST", sWFINST);
                paramsT.CallAction = TPageCallAction.Dialog;
                OpenDialog(paramsT);
            }
            else
            {
                ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
                FatherValue = nodeT.Value;
                if (FatherValue.Equals("BDBJ"))
                {
                    SetBDBJRecord();
                   
                }
                else
                {
                    TPageParams v_oParams;
                    v_oParams = new TPageParams();
                    v_oParams.UrlPath = "XLXSBJCXList.aspx";
                    v_oParams.AddString("BJDID", txtBJDID.Text.Trim());
                    v_oParams.AddString("KHSZDPRO", cbxKHSZDPRO.SelectedValue.Trim());
                    v_oParams.AddString("KHSZDCITY", cbxKHSZDCITY.SelectedValue.Trim());
                    v_oParams.AddString("XZQHID", txtXZQHID.Value.Trim());
                    v_oParams.AddString("XSQYID", cbxXSQYID.SelectedValue.Trim());
                    v_oParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                    v_oParams.AddString("TXY", GetTXYValue());
                    v_oParams.AddString("KH", txtCustomer.Text.Trim());
                    v_oParams.AddString("KHLXR", txtKHLXR.Text.Trim());
                    v_oParams.AddString("JGBID", cbxJGBID.SelectedValue.Trim());
                    v_oParams.AddString("JGCIDS", txtJGCIDS.Text.Trim());
                    v_oParams.AddString("BJLY", txtBJLY.Text.Trim());
                    v_oParams.AddString("JSBLFS", txtJSBLFS.Text.Trim());
                    v_oParams.AddString("HSBZ", TaxInclusiveCheck.Checked ? "Y" : "N");
                    // Rule fields are loaded only while txtBJDYZ is empty, so later clicks and
                    // SetBDBJRecord reuse the text boxes filled here. The dictionary indexer
                    // throws KeyNotFoundException if GetBJDYZ leaves out any of the eight keys
                    // read below.
                    if (txtBJDYZ.Text.Trim().Equals(""))
                    {
                        Dictionary<String, String> ruleResult = XLBJDUtils.GetBJDYZ(CategoryCombo.SelectedValue.Trim());
                        txtBJDYZ.Text = ruleResult["BJDYZ"];
                        txtTJYSList.Text = ruleResult["TJYSList"];
                        txtYZWPIDList.Text = ruleResult["YZWPIDList"];
                        txtReadOnlyYZ.Text = ruleResult["ReadOnlyYZ"];
                        txtZDWPIDList.Text = ruleResult["ZDWPIDList"];
                        txtPFYZID.Text = ruleResult["PFYZ"];
                        txtBTYZ.Text = ruleResult["BTYZ"];
                        txtXSJEYZ.Text = ruleResult["XSJEYZ"];
                    }
                    v_oParams.AddString("XSBJDHQLJ", bjflxx.XSBJDHQLJ() ? "Y" : "N");
                    v_oParams.AddString("XSLJ", bjflxx.XSLJ() ? "Y" : "N");
                    v_oParams.AddString("XSJJ", bjflxx.XSJGBJJChecked() ? "Y" : "N");
                    v_oParams.AddString("XSJCL", bjflxx.XSJCL() ? "Y" : "N");
                    v_oParams.AddString("XSLJJCL", bjflxx.XSLJJCL() ? "Y" : "N");
                    v_oParams.AddString("XSJSJ", bjflxx.XSJSJ() ? "Y" : "N");
                    v_oParams.AddString("JCLLX", bjflxx.XLXSBJFL_BJJCLLX);
                    v_oParams.AddString("LJJCLLX", bjflxx.XLXSBJFL_LJJCLLX);
                    v_oParams.AddString("XSTZJG", bjflxx.XLXSBJFL_XSTZCPBJ);
                    v_oParams.AddString("XSTZZDXJ", bjflxx.XLXSBJFL_XSTZZDXJ);
                    v_oParams.AddString("XSTZJE", bjflxx.XLXSBJFL_XSTZBJJE);
                    v_oParams.AddString("BJDHQLY", bjflxx.XLXSBJFL_BJDHQLY);
                    v_oParams.AddString("XSZDXJ", bjflxx.XLXSBJFL_XSZDXJ);
                    v_oParams.AddString("ZDXJJCLLX", bjflxx.XLXSBJFL_ZDXJJCLLX);

                    // NeedUpdBJDHQCLCB is added only when the category's TZCLHQ is "Y" and at
                    // least one XLXSBJDCLHQ row exists for this quote. "top 1" just tests for
                    // existence; otherwise the parameter is left out entirely.
                    if (bjflxx.XLXSBJFL_TZCLHQ.Equals("Y"))
                    {
                        w_oSQL.Clear();
                        w_oSQL.Add("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID=:pBJDID");
                        w_oSQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                        DataSet dsCLHQ = w_oDataBase.OpenDataSet(w_oSQL);
                        if (dsCLHQ != null && dsCLHQ.Tables.Count > 0 && dsCLHQ.Tables[0].Rows.Count > 0)
                        {
                            v_oParams.AddString("NeedUpdBJDHQCLCB", "Y");
                        }
                    }

                    v_oParams.AddString("BJDYZ", txtBJDYZ.Text);
                    v_oParams.AddString("PJLX", cbxPJLX.SelectedValue.Trim());
                    v_oParams.AddString("FKQXNR", cbxFKQXNR.SelectedValue.Trim());
                    v_oParams.AddString("SYDWID", cbxSYDWID.SelectedValue.Trim());
                    v_oParams.AddString("TJYSList", txtTJYSList.Text);
                    v_oParams.AddString("YZWPIDList", txtYZWPIDList.Text);
                    v_oParams.AddString("ReadOnlyYZ", txtReadOnlyYZ.Text);
                    v_oParams.AddString("WPID", txtWPID.Value);
                    v_oParams.AddString("TBJCLID", bjflxx.XLXSBJFL_TBJCLID);
                    v_oParams.AddString("LBJCLID", bjflxx.XLXSBJFL_LBJCLID);
                    v_oParams.AddString("TJ", txtTJ.Value.ToString());
                    v_oParams.AddString("LJ", txtLJ.Value.ToString());
                    v_oParams.AddString("XSJGBBJJCE", bjflxx.XSJGBBJJCEChecked() ? "Y" : "N");
                    v_oParams.AddString("CPBJMRXSWS", bjflxx.XLXSBJFL_CPBJMRXSWS);
                    v_oParams.AddString("JGBIDS", txtJGBIDS.Text.Trim());
                    v_oParams.AddString("JGBTJYS", txtJGBTJYS.Text.Trim());
                    v_oParams.AddString("JYF", bjflxx.XLXSBJFL_JYF);
                    v_oParams.AddString("YSJDID", cbxYSJDID.SelectedValue.Trim());
                    v_oParams.AddString("GYSID", cbxGYSID.SelectedValue.Trim());
                    v_oParams.AddString("YFWLID", bjflxx.XLXSBJFL_YFWLID);
                    v_oParams.AddString("BJHYF", bjflxx.XLXSBJFL_BJHYF);

                    // Both groups open module 100860069 and differ only in FromBJDINFO. Any other
                    // parent value builds the parameters but opens no dialog.
                    if (FatherValue.Equals("HBBJ"))
                    {
                        v_oParams.AddString("FromBJDINFO", "HBBJ");
                        OpenModuleDialog(100860069, v_oParams);
                    }
                    else if (FatherValue.Equals("CFBJ"))
                    {
                        v_oParams.AddString("FromBJDINFO", "CFBJ");
                        OpenModuleDialog(100860069, v_oParams);
                    }
                }
            }
        }

       /// <summary>
       /// Prepares the XLXSBJDBDMX compare rows for the current quote and opens
       /// XLBJD_BDBJList.aspx, passing the client ID of btnRefreshGLBJD. Rows are rebuilt only when
       /// none carries a BDBZ other than '0'.
       /// </summary>
       private void SetBDBJRecord()
       {
           ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());  
           
           TDatabase w_oDataBase = TContextDatabases.GetDatabase("DBERP");
           SqlBuilder w_oSQL = new SqlBuilder(w_oDataBase);
           w_oSQL.Clear();
           w_oSQL.Add("   select TOP 1 XLXSBJDBDMX_BJDID from XLXSBJDBDMX where XLXSBJDBDMX_BJDID =:pBJDID and XLXSBJDBDMX_BDBZ <> '0' ");
           w_oSQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
           DataSet ds = w_oDataBase.OpenDataSet(w_oSQL);
           // Zero rows means every existing compare row still has BDBZ '0', or there are none. For
           // example, rows marked '0' and '0' are deleted and reseeded from the current details,
           // while a single row marked otherwise keeps the whole set untouched.
           if (ds.Tables[0].Rows.Count == 0)
           {
               w_oSQL.Clear();
               w_oSQL.Add("   delete from XLXSBJDBDMX where XLXSBJDBDMX_BJDID =:pBJDID ");
               w_oSQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
               // The delete must come first: InsBDMXRecord's NOT EXISTS inserts nothing for a
               // quote that still has any compare row.
               w_oDataBase.ExecSQL(w_oSQL);
               InsBDMXRecord(txtBJDID.Text.Trim());
           }

           TPageParams v_oParams;
           v_oParams = new TPageParams();
           v_oParams.UrlPath = "XLBJD_BDBJList.aspx";
           v_oParams.AddString("BJDID", txtBJDID.Text.Trim());
           v_oParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
           v_oParams.AddString("BJRQ", datQuotationDate.Text);//报价日期
           v_oParams.AddString("KH", txtCustomer.Text.Trim());
           v_oParams.AddString("XM", txtXM.Text.Trim());
           v_oParams.AddString("JGBID", cbxJGBID.SelectedValue.Trim());
           v_oParams.AddString("JGCIDS", txtJGCIDS.Text.Trim());
           v_oParams.AddString("BJLY", txtBJLY.Text.Trim());
           v_oParams.AddString("JSBLFS", txtJSBLFS.Text.Trim());
           v_oParams.AddString("XSQYID", cbxXSQYID.SelectedValue.Trim());
           // Same lazy rule load as in btnBDBJ_MenuItemClick, so whichever path runs first fills
           // the text boxes for both.
           if (txtBJDYZ.Text.Trim().Equals(""))
           {
               Dictionary<String, String> ruleResult = XLBJDUtils.GetBJDYZ(CategoryCombo.SelectedValue.Trim());
               txtBJDYZ.Text = ruleResult["BJDYZ"];
               txtTJYSList.Text = ruleResult["TJYSList"];
               txtYZWPIDList.Text = ruleResult["YZWPIDList"];
               txtReadOnlyYZ.Text = ruleResult["ReadOnlyYZ"];
               txtZDWPIDList.Text = ruleResult["ZDWPIDList"];
               txtPFYZID.Text = ruleResult["PFYZ"];
               txtBTYZ.Text = ruleResult["BTYZ"];
               txtXSJEYZ.Text = ruleResult["XSJEYZ"];
           }
           v_oParams.AddString("XSBJDHQLJ", bjflxx.XSBJDHQLJ() ? "Y" : "N");
           v_oParams.AddString("XSLJ", bjflxx.XSLJ() ? "Y" : "N");
           v_oParams.AddString("XSJJ", bjflxx.XSJGBJJChecked() ? "Y" : "N");
           v_oParams.AddString("XSJCL", bjflxx.XSJCL() ? "Y" : "N");
           v_oParams.AddString("XSLJJCL", bjflxx.XSLJJCL() ? "Y" : "N");
           v_oParams.AddString("XSJSJ", bjflxx.XSJSJ() ? "Y" : "N");
           v_oParams.AddString("JCLLX", bjflxx.XLXSBJFL_BJJCLLX);
           v_oParams.AddString("LJJCLLX", bjflxx.XLXSBJFL_LJJCLLX);
           v_oParams.AddString("BJLJJCLLX", bjflxx.XLXSBJFL_BJLJJCLLX);
           v_oParams.AddString("XSTZJG", bjflxx.XLXSBJFL_XSTZCPBJ);
           v_oParams.AddString("XSTZZDXJ", bjflxx.XLXSBJFL_XSTZZDXJ);
           v_oParams.AddString("XSTZJE", bjflxx.XLXSBJFL_XSTZBJJE);
           // CanEdit uses the same Awaiter and entity.CanEdit() test that decides whether the HBBJ
           // and CFBJ groups appear in the menu.
           if (_CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && entity.CanEdit())
           {
               v_oParams.AddString("CanEdit", "Y");
           }
           else
           {
               v_oParams.AddString("CanEdit", "N");
           }
           v_oParams.AddString("BJDYZ", txtBJDYZ.Text);
           v_oParams.AddString("TJYSList", txtTJYSList.Text);
           // HiddenPJLX is sent only when cbxPJLX has an inline display:none style. Hiding the
           // control any other way does not set it.
           if (cbxPJLX.Style["display"] == "none") v_oParams.AddString("HiddenPJLX", "Y");
          
           OpenDialogClickBtn(v_oParams, btnRefreshGLBJD.ClientID);  
        }

       /// <summary>
       /// Copies each XLXSBJDMX detail row of the given quote into XLXSBJDBDMX with BDBZ '0',
       /// BDBJDID ' ' and BDXH 0. btnBDBJ_DropDown's blank filter keeps these seed rows out of the
       /// BDBJ children.
       /// </summary>
       private void InsBDMXRecord(String sBJDID)
       {
           TDatabase w_oDataBase = TContextDatabases.GetDatabase("DBERP");
           SqlBuilder w_oSQL = new SqlBuilder(w_oDataBase);
           w_oSQL.Clear();
           w_oSQL.Add("  insert into XLXSBJDBDMX( ");
           w_oSQL.Add("  XLXSBJDBDMX_BJDID, ");
           w_oSQL.Add("  XLXSBJDBDMX_XH, ");
           w_oSQL.Add("  XLXSBJDBDMX_CPBJ, ");
           w_oSQL.Add("  XLXSBJDBDMX_CLCBJCL, ");
           w_oSQL.Add("  XLXSBJDBDMX_JGBBJJCL, ");
           w_oSQL.Add("  XLXSBJDBDMX_BDBZ, ");
           w_oSQL.Add("  XLXSBJDBDMX_BDBJDID, ");
           w_oSQL.Add("  XLXSBJDBDMX_BDXH) ");
           w_oSQL.Add("  select XLXSBJDMX_BJDID,XLXSBJDMX_XH, ");
           w_oSQL.Add("  XLXSBJDMX_CPBJ,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJJCL, ");
           w_oSQL.Add("  '0',' ',0 ");
           w_oSQL.Add("  from XLXSBJDMX ");
           w_oSQL.Add("  where XLXSBJDMX_BJDID=:pBJDID ");
           // The NOT EXISTS subquery matches on the quote ID alone, so the insert is all or
           // nothing. If any compare row already exists for the quote, no detail row is copied,
           // even details added later.
           w_oSQL.Add("  and not exists ");
           w_oSQL.Add("  ( ");
           w_oSQL.Add("  select 1 ");
           w_oSQL.Add("  from XLXSBJDBDMX ");
           w_oSQL.Add("  where XLXSBJDBDMX_BJDID=XLXSBJDMX_BJDID ");
           w_oSQL.Add("  ) ");
           w_oSQL.ParamByName("pBJDID").Value = sBJDID;
           w_oDataBase.ExecSQL(w_oSQL);
       }

        #endregion

    }
}

/*
 * Backs a quotation page's detail actions and the purchased-part price lookups. The refresh
 * handler copies paging and filter values into the detail query and rebinds the grid. It then
 * recalculates the quotation through UpdateXLXSBJD and XLBJDUtils and reloads the form. Other
 * handlers open related module dialogs, and btnReLoad_Click can run again through a client
 * callback. GetFromJGB reads the first matching XLXSJGBMX row and sets the quote price, base price
 * and material cost, choosing tax-inclusive or exclusive columns and the M-suffixed columns for
 * units listed in CastUnitList. The cost rule depends on XLXSJGB_TJYS, and GetSYJGBCLCB is called
 * when a row points to another row through SYXH.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPROAS.SysData;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// 刷新报价单明细
        /// </summary>
        protected void btnRefreshGLBJD_Click(object sender, EventArgs e)
        {
            // Read first because UpdateXLXSBJD needs this category info after the grid has been
            // requeried.
            ComponentCategoryInfo bjflxx_ = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            //查询报价单明细
            entity.BJDID = txtBJDID.Text.Trim();
            // Paging comes from pgBar, so Query returns only the page the bar currently shows, not
            // the whole detail set.
            entity.XLXSBJDMX.curPageIndex = pgBar.CurrentPageIndex;
            entity.XLXSBJDMX.curPageSize = pgBar.PageSize;
            // Each grid filter is copied into the query object before Query runs. Query reads
            // these properties, so a filter set after that call would not affect the current
            // result.
            entity.XLXSBJDMX.sXSSXFilter = txtXSSXFilter.Value;
            entity.XLXSBJDMX.sXLXHIDFilter = txtXLXHIDFilter.Value;
            entity.XLXSBJDMX.sXLGGIDFilter = txtXLGGIDFilter.Value;
            entity.XLXSBJDMX.sXLBZIDFilter = txtXLBZIDFilter.Value;
            entity.XLXSBJDMX.sDYDJIDFilter = txtDYDJIDFilter.Value;
            entity.XLXSBJDMX.sXLYSIDFilter = txtXLYSIDFilter.Value;
            entity.XLXSBJDMX.sBJCPFilter = txtBJCPFilter.Value;
            entity.XLXSBJDMX.sCPMLFilter = txtCPMLFilter.Value;
            entity.XLXSBJDMX.sZHCPMLFilter = txtZHCPMLFilter.Value;
            entity.XLXSBJDMX.sJGBBJFilter = txtJGBBJFilter.Value;
            entity.XLXSBJDMX.sZDXJJCLFilter = txtZDXJJCLFilter.Value;
            entity.XLXSBJDMX.sBZFilter = txtBZFilter.Value;
            // These two filters come from the page parameters, right-trimmed, rather than from
            // controls on the form.
            entity.XLXSBJDMX.sBZBJDIDFilter = PageParam.GetRTrimString("BZBJDID");
            entity.XLXSBJDMX.sCPCFXLBZ = PageParam.GetRTrimString("CPCFXLBZ");
            entity.XLXSBJDMX.BJDID = txtBJDID.Text.Trim();
            entity.XLXSBJDMX.sXSYZJEFilter = txtXSJEYZ.Text.Trim();
            // Runs only after BJDID, paging and every filter are set. Its rows are what Entites
            // exposes to the grid below.
            entity.XLXSBJDMX.Query();

            grdQuotationItems.DataSource = entity.XLXSBJDMX.Entites;
            grdQuotationItems.DataBind();
            // Resets the save flag to None right after binding, so the rows just loaded start with
            // no pending save state.
            grdQuotationItems.SaveDataInfo.SaveDataFlag = DSaveDataFlag.None;

            // The detail-dependent buttons are enabled only while the grid has at least one row.
            if (grdQuotationItems.RowCount <= 0)
            {
                this.btnBJLR.Enabled = false;
                this.btnCostCalc.Enabled = false;
            }
            else
            {
                this.btnBJLR.Enabled = true;
                this.btnCostCalc.Enabled = true;
            }
            // btnAGXJLUHZ follows btnBJLR, so it shares the same row-count rule.
            this.btnAGXJLUHZ.Enabled = this.btnBJLR.Enabled;
            //处理报价单明细
            TDatabase _db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder _sql = new SqlBuilder(_db);
            UpdateXLXSBJD(_db, _sql, bjflxx_, false);
            XLBJDUtils.UpdateSpecifiedPrices(txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), GetOption("BJU002"));
            XLBJDUtils.UpdateJSJGS(txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), GetOption("BJU002"));
            // The record is reloaded only after the updates above, so the form shows the
            // recomputed values. RefreshForm and SetControlState then rely on that reloaded
            // record.
            LoadRecord();
            RefreshForm();
            SetControlState();
            // Refills cbxPJLX with only the entry whose PJLX equals the current selection. Single
            // quotes are doubled so the value stays inside the SQL literal. isnull turns a null
            // TYBZ into ' ', so only 'Y' gets the (停用) suffix.
            TComboBox.SetComboBox("DBERP", cbxPJLX, string.Format("select SFPJ_PJLX,case isnull(SFPJ_TYBZ,' ') when 'Y' then rtrim(SFPJ_PJMC)||'(停用)' else SFPJ_PJMC end as Name from SFPJ where SFPJ_PJLX='{0}'", cbxPJLX.SelectedValue.Trim().Replace("'", "''")), true);
            // The menu and form areas are redrawn last so they reflect the state that
            // SetControlState just set.
            MenuAreaUpdate();
            FormAreaUpdate();
        }

        /// <summary>
        /// 追溯分析
        /// </summary>
        protected void btnZDFX_Click(object sender, EventArgs e)
        {
            // Opens ZDFXList.aspx for the current BJDID. The client ID of btnRefreshCLHQTZ is
            // passed along to OpenModuleDialog.
            TPageParams _pageparams = new TPageParams();
            _pageparams.UrlPath="ZDFXList.aspx";
            _pageparams.AddString("XLXSBJD_BJDID", txtBJDID.Text.Trim());
            OpenModuleDialog(100860068, _pageparams, this.btnRefreshCLHQTZ.ClientID);
        }

        /// <summary>
        /// 补价反馈
        /// </summary>
        protected void btnBJFK_Click(object sender, EventArgs e)
        {
            // bjflxx_ is used only in the fallback branch, where it supplies BJBM.
            ComponentCategoryInfo bjflxx_ = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            TDatabase _db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder _sql = new SqlBuilder(_db);
            // Looks for ACTIVEMODULE rows whose AMSTDMD equals the module number used by the
            // fallback dialog. Ordering by AMID makes the first row the lowest AMID.
            _sql.Add(" select AMID,AMNAME from ACTIVEMODULE ");
            _sql.Add(" where AMSTDMD=100860046 ");
            _sql.Add(" order by AMID ");
            DataSet _ds = _db.OpenDataSet(_sql);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                // Only the first row's AMID is used, even when several modules match.
                string sId = _ds.Tables[0].Rows[0][0].ToString().Trim();
                string sPageUrl = "../components/";
                // The page path is built as ../components/ClassId/PageFile; for example, ClassId
                // "A" and PageFile "B.aspx" give ../components/A/B.aspx. If the module info or its
                // MacInfo is null, the handler returns without opening anything.
                ModuleInfo mModuleInfo = MacInfoUtils.GetModuleInfo(CMISproConvert.StrToInt(sId));
                if (mModuleInfo != null && mModuleInfo.MacInfo != null)
                {
                    sPageUrl = sPageUrl + mModuleInfo.MacInfo.ClassId + "/" + mModuleInfo.PageFile;
                }
                else return;
                TPageParams _params = new TPageParams();
                _params.UrlPath = sPageUrl;
                _params.AddString("BJDID", txtBJDID.Text.Trim());
                OpenModuleDialog(CMISproConvert.StrToInt(sId), _params);
            }
            else
            {
                // With no matching ACTIVEMODULE row, CXBJDList.aspx opens instead and receives
                // both BJDID and BJBM.
                TPageParams _params = new TPageParams();
                _params.UrlPath = "CXBJDList.aspx";
                _params.AddString("BJDID", txtBJDID.Text.Trim());
                _params.AddString("BJBM", bjflxx_.XLXSBJFL_BJBM);
                // The callback script clicks btnReLoad from the client, so btnReLoad_Click reloads
                // this page when the dialog calls CallBackFun.
                string strjs = "function CallBackFun() {document.getElementById('" + btnReLoad.ClientID + "').click();}";
                OpenModuleDialogWithCallBack(100860046, _params, "CallBackFun",strjs);
            }
        }

        /// <summary>
        /// 刷新父页面
        /// </summary>
        protected void btnReLoad_Click(object sender, EventArgs e)
        {
            // The query string is re-read first, and Browse mode is forced before LoadRecord, so
            // the reload always ends in browse state whatever mode the page was in.
            InitQueryString();
            ControlState = TControlState.Browse;
            LoadRecord();
            RefreshForm();
            SetControlState();
            // The combo items are rebuilt after SetControlState and before the area updates redraw
            // them.
            SetComboxItems();
            MenuAreaUpdate();
            FormAreaUpdate();
        }

        /// <summary>
        /// 获取外购件JGB价格
        /// </summary>
        public static void GetFromJGB(string sXLXHID,string sXLGGID, string sST,string sDYDJ, string sJGBID, string sJGCIDS, bool bHSBZ, string sBJU018, ref string sCPJJ, ref string sJJ,ref string sCLCB)
        {
            // An empty sDYDJ becomes a single space, which matches isnull(XLXSJGBMX_DYDJID,' ') in
            // the where clause. For example, a caller passing "" finds rows whose DYDJID is null.
            sDYDJ = sDYDJ.Equals("") ? " " : sDYDJ;
            TDatabase _db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder _sql = new SqlBuilder(_db);
            // Tax-inclusive, tax-exclusive, plain and M columns are all selected, so every branch
            // below reads from this one row. TJYS and JGBIDS come from the left-joined header.
            _sql.Add(" select XLXSJGBMX_HSBJ,XLXSJGBMX_HSJJ,XLXSJGBMX_WSBJ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSBJM,XLXSJGBMX_HSJJM,XLXSJGBMX_WSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_JLDW,XLXSJGB_TJYS,XLXSJGB_JGBIDS,XLXSJGBMX_SYXH ");
            _sql.Add(" from XLXSJGBMX ");
            // A nonblank sJGCIDS switches the header join to MXBH 'JGC' and filters on that ID
            // list. Otherwise the join uses 'JGB' and the single sJGBID parameter.
            if(!sJGCIDS.Trim().Equals(""))
                _sql.Add(" left join XLXSJGB on XLXSJGB_MXBH='JGC' and XLXSJGB_JGBID=XLXSJGBMX_JGBID");
            else
            {
                _sql.Add(" left join XLXSJGB on XLXSJGB_MXBH='JGB' and XLXSJGB_JGBID=XLXSJGBMX_JGBID");
            }
            // The pBZ parameter is filled from sST, and sDYDJ has already been normalized above.
            _sql.Add(" where XLXSJGBMX_XLXHID=:pTZ and XLXSJGBMX_XLGGID=:pXLGGID and XLXSJGBMX_XLBZID=:pBZ and isnull(XLXSJGBMX_DYDJID,' ')=:pDYDJ");
            if (!sJGCIDS.Trim().Equals(""))
                _sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGCIDS.Trim()));
            else
            {
                _sql.Add("   and XLXSJGBMX_JGBID = :pJGBID ");
                _sql.ParamByName("pJGBID").Value = sJGBID.Trim();
            }
            // Only row 0 is read later, so this ordering decides which row wins when several price
            // tables or sequence numbers match.
            _sql.Add(" order by XLXSJGBMX_JGBID,XLXSJGBMX_XH");

            _sql.ParamByName("pTZ").Value = sXLXHID;
            _sql.ParamByName("pXLGGID").Value = sXLGGID;
            _sql.ParamByName("pBZ").Value = sST;
            _sql.ParamByName("pDYDJ").Value = sDYDJ;
            DataSet _ds = _db.OpenDataSet(_sql);
            // When nothing matches, the else branch clears all three outputs to "".
            if(_ds.Tables[0].Rows.Count>0)
            {
                string sJLDW = _ds.Tables[0].Rows[0]["XLXSJGBMX_JLDW"].ToString().Trim();
                // The M columns are used only when BJU018 is "Y" and the upper-cased unit is in
                // CastUnitList. sCPJJ takes the BJ column and sJJ takes the JJ column, each from
                // the side that bHSBZ selects.
                if (sBJU018.Equals("Y") && XLBJDUtils.CastUnitList.Contains(sJLDW.ToUpper()))
                {
                    if (bHSBZ)//含税
                    {
                        sJJ = _ds.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim();
                        sCPJJ = _ds.Tables[0].Rows[0]["XLXSJGBMX_HSBJM"].ToString().Trim();
                    }
                    else
                    {
                        sJJ = _ds.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim();
                        sCPJJ = _ds.Tables[0].Rows[0]["XLXSJGBMX_WSBJM"].ToString().Trim();
                    }
                }
                else
                {
                    if (bHSBZ)//含税
                    {
                        sJJ = _ds.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim();
                        sCPJJ = _ds.Tables[0].Rows[0]["XLXSJGBMX_HSBJ"].ToString().Trim();
                    }
                    else
                    {
                        sJJ = _ds.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim();
                        sCPJJ = _ds.Tables[0].Rows[0]["XLXSJGBMX_WSBJ"].ToString().Trim();
                    }
                }

                #region 处理成本
                // For TJYS 0 or 1, a SYXH of 0 makes the cost the row's own JJ value, chosen by
                // the same unit and tax rules. A nonzero SYXH passes the lookup to GetSYJGBCLCB,
                // which finds the row with that sequence number.
                if (_ds.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("0") || _ds.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("1"))
                {
                    if (CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0]["XLXSJGBMX_SYXH"].ToString().Trim()) == 0)
                    {
                        if (sBJU018.Equals("Y") && XLBJDUtils.CastUnitList.Contains(sJLDW.ToUpper()))
                        {
                            if (bHSBZ)//含税
                            {
                                sCLCB = _ds.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim();
                            }
                            else
                            {
                                sCLCB = _ds.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim();
                            }
                        }
                        else
                        {
                            if (bHSBZ)//含税
                            {
                                sCLCB =  _ds.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim();
                            }
                            else
                            {
                                sCLCB = _ds.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim();
                            }
                        }
                    }
                    else
                        GetSYJGBCLCB(_ds.Tables[0].Rows[0]["XLXSJGBMX_SYXH"].ToString().Trim(), sJGBID, sJGCIDS, bHSBZ, sBJU018, ref sCLCB);
                }
                else
                {
                    // TJYS 2 and 3 get the cost from the tables listed in JGBIDS. Any other TJYS,
                    // including a null header from the left join, leaves sCLCB as the caller
                    // passed it.
                    if (_ds.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("2"))
                    {
                        // JGBIDS is a list of price-table IDs passed to GetWhereEqual, and is
                        // matched on the same XLXH, GG, BZ and DYDJ as the main lookup.
                        string sJGBIDS = _ds.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                        // The builder is reused after Clear, so the parameter names here must not
                        // clash with anything left over from the first query.
                        _sql.Clear();
                        _sql.Add("select XLXSJGBMX_JGBID,XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJM,XLXSJGBMX_WSJJM,XLXSJGBMX_JLDW ");
                        _sql.Add("from XLXSJGBMX ");
                        _sql.Add("where " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBIDS));
                        _sql.Add(" and XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID=:pXLGGID and XLXSJGBMX_XLBZID=:pXLBZID and isnull(XLXSJGBMX_DYDJID,' ')=:pDYDJID");
                        _sql.Add(" order by XLXSJGBMX_JGBID");
                        _sql.ParamByName("pXLXHID").Value = sXLXHID;
                        _sql.ParamByName("pXLGGID").Value = sXLGGID;
                        _sql.ParamByName("pXLBZID").Value = sST;
                        // sDYDJ is already a space when it was empty, so this expression still
                        // yields " " and matches null DYDJID rows the same way.
                        _sql.ParamByName("pDYDJID").Value = sDYDJ.Trim().Equals("") ? " " : sDYDJ.Trim();
                        DataSet _dsCB = _db.OpenDataSet(_sql);
                        // Only the lowest JGBID row is used. Its own unit decides the M columns,
                        // and when no row exists sCLCB becomes "".
                        if (_dsCB.Tables[0].Rows.Count > 0)
                        {
                            string sCLDW = _dsCB.Tables[0].Rows[0]["XLXSJGBMX_JLDW"].ToString().Trim();
                            if (sBJU018.Equals("Y") && XLBJDUtils.CastUnitList.Contains(sCLDW.ToUpper()))
                            {
                                if (bHSBZ)//含税
                                {
                                    sCLCB = _dsCB.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim();
                                }
                                else
                                {
                                    sCLCB = _dsCB.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim();
                                }
                            }
                            else
                            {
                                if (bHSBZ)//含税
                                {
                                    sCLCB = _dsCB.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim();
                                }
                                else
                                {
                                    sCLCB = _dsCB.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim();
                                }
                            }
                        }
                        else
                            sCLCB = "";
                    }
                    else if (_ds.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("3"))
                    {
                        // TJYS 3 first reads this row's own prices for both tax modes into
                        // doubles, whatever bHSBZ is.
                        string sJGBIDS = _ds.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                        //获取本身
                        double sHSJJS = 0, sWSJJS = 0,sHSJGS=0,sWSJGS=0;
                        double sHSCPJJ=0, sHSCJJJ = 0, sWSCPJJ=0,sWSCJJJ = 0;
                        if (sBJU018.Equals("Y") && XLBJDUtils.CastUnitList.Contains(sJLDW.ToUpper()))
                        {
                            sHSCPJJ = CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0]["XLXSJGBMX_HSBJM"].ToString().Trim());
                            sHSCJJJ = CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim());
                            sWSCPJJ = CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0]["XLXSJGBMX_WSBJM"].ToString().Trim());
                            sWSCJJJ = CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim());
                        }
                        else
                        {
                            sHSCPJJ = CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0]["XLXSJGBMX_HSBJ"].ToString().Trim());
                            sHSCJJJ = CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim());
                            sWSCPJJ = CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0]["XLXSJGBMX_WSBJ"].ToString().Trim());
                            sWSCJJJ = CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim());
                        }
                        // When SYXH is nonzero the query below is skipped, dSYCLCB stays 0, and
                        // sCLCB ends up as the string of 0.
                        double dSYCLCB = 0.00;
                        if (CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0]["XLXSJGBMX_SYXH"].ToString().Trim()) == 0)
                        {
                            _sql.Clear();
                            _sql.Add("select XLXSJGBMX_JGBID,XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJM,XLXSJGBMX_HSJJM,XLXSJGBMX_WSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_JLDW ");
                            _sql.Add("from XLXSJGBMX ");
                            _sql.Add("where " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBIDS));
                            _sql.Add(" and XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID=:pXLGGID and XLXSJGBMX_XLBZID=:pXLBZID and isnull(XLXSJGBMX_DYDJID,' ')=:pDYDJID");
                            _sql.Add(" order by XLXSJGBMX_JGBID");
                            _sql.ParamByName("pXLXHID").Value = sXLXHID;
                            _sql.ParamByName("pXLGGID").Value = sXLGGID;
                            _sql.ParamByName("pXLBZID").Value = sST;
                            _sql.ParamByName("pDYDJID").Value = sDYDJ.Trim().Equals("") ? " " : sDYDJ.Trim();
                            DataSet _dsCB = _db.OpenDataSet(_sql);
                            // Only the pair for the chosen tax mode is filled, and the unit tested
                            // is the referenced row's unit, not this row's.
                            if (_dsCB.Tables[0].Rows.Count > 0)
                            {
                                string sCLDW = _dsCB.Tables[0].Rows[0]["XLXSJGBMX_JLDW"].ToString().Trim();
                                if (sBJU018.Equals("Y") && XLBJDUtils.CastUnitList.Contains(sCLDW.ToUpper()))
                                {
                                    if (bHSBZ)//含税
                                    {
                                        sHSJGS = CMISproConvert.StrToFloat(_dsCB.Tables[0].Rows[0]["XLXSJGBMX_HSBJM"].ToString().Trim());
                                        sHSJJS = CMISproConvert.StrToFloat(_dsCB.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim());
                                    }
                                    else
                                    {
                                        sWSJGS = CMISproConvert.StrToFloat(_dsCB.Tables[0].Rows[0]["XLXSJGBMX_WSBJM"].ToString().Trim());
                                        sWSJJS = CMISproConvert.StrToFloat(_dsCB.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim());
                                    }
                                }
                                else
                                {
                                    if (bHSBZ)//含税
                                    {
                                        sHSJGS = CMISproConvert.StrToFloat(_dsCB.Tables[0].Rows[0]["XLXSJGBMX_HSBJ"].ToString().Trim());
                                        sHSJJS = CMISproConvert.StrToFloat(_dsCB.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim());
                                    }
                                    else
                                    {
                                        sWSJGS = CMISproConvert.StrToFloat(_dsCB.Tables[0].Rows[0]["XLXSJGBMX_WSBJ"].ToString().Trim());
                                        sWSJJS = CMISproConvert.StrToFloat(_dsCB.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim());
                                    }
                                }
                            }
                            // Cost is own JJ minus referenced BJ plus referenced JJ. For example,
                            // own HSJJ 100, referenced HSBJ 30 and HSJJ 25 give 100 - 30 + 25 =
                            // 95.
                            if (bHSBZ)//含税
                            {
                                dSYCLCB = sHSCJJJ - sHSJGS + sHSJJS;
                            }
                            else
                            {
                                dSYCLCB = sWSCJJJ - sWSJGS + sWSJJS;
                            }
                        }
                        // This branch always writes a numeric string, unlike TJYS 2, which can
                        // leave an empty string.
                        sCLCB = dSYCLCB.ToString().Trim();
                    }
                }
                #endregion
            }
            else
            {
                // No matching price row leaves the caller with three empty strings.
                sCPJJ = "";
                sJJ = "";
                sCLCB = "";
            }
        }

        /// <summary>
        /// 获取上游集团报价单报价
        /// </summary>
        public static void GetSYJGBCLCB(string sJGBXH, string sJGBID, string sJGCIDS, bool bHSBZ, string sBJU018, ref string sCLCB)
        {
            // Looks up the row whose XH equals the SYXH value from GetFromJGB, within the same JGB
            // or JGC scope. The XLXH, GG, BZ and DYDJ match is not reapplied here.
            TDatabase _db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder _sql = new SqlBuilder(_db);
            _sql.Add(" select XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJM,XLXSJGBMX_WSJJM,XLXSJGBMX_JLDW,XLXSJGB_TJYS,XLXSJGB_JGBIDS ");
            _sql.Add(" from XLXSJGBMX ");
            if(!sJGCIDS.Trim().Equals(""))
                _sql.Add(" left join XLXSJGB on XLXSJGB_MXBH='JGC' and XLXSJGB_JGBID=XLXSJGBMX_JGBID");
            else
            {
                _sql.Add(" left join XLXSJGB on XLXSJGB_MXBH='JGB' and XLXSJGB_JGBID=XLXSJGBMX_JGBID");
            }
            // pJGBXH is the only parameter in the main condition, so the row choice rests on the
            // sequence number and the table scope.
            _sql.Add(" where XLXSJGBMX_XH=:pJGBXH ");
            if (!sJGCIDS.Trim().Equals(""))
                _sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGCIDS.Trim()));
            else
            {
                _sql.Add("   and XLXSJGBMX_JGBID = :pJGBID ");
                _sql.ParamByName("pJGBID").Value = sJGBID.Trim();
            }
            _sql.Add(" order by XLXSJGBMX_JGBID,XLXSJGBMX_XH");

            // The sequence number is passed as a number, converted from the string that GetFromJGB
            // read out of SYXH.
            _sql.ParamByName("pJGBXH").Value = CMISproConvert.StrToFloat(sJGBXH);
            DataSet _ds = _db.OpenDataSet(_sql);
            // With no rows, sCLCB keeps the caller's value. GetFromJGB does not clear it first.
            if(_ds.Tables[0].Rows.Count>0)
            {
                #region 处理成本
                // Only TJYS 0 or 1 on the referenced row sets a cost. The value is that row's JJ,
                // chosen by its own unit and bHSBZ, and other TJYS values leave sCLCB unchanged.
                if (_ds.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("0") || _ds.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("1"))
                {
                    string sCLDW = _ds.Tables[0].Rows[0]["XLXSJGBMX_JLDW"].ToString().Trim();
                    if (sBJU018.Equals("Y") && XLBJDUtils.CastUnitList.Contains(sCLDW.ToUpper()))
                    {
                        if (bHSBZ)//含税
                        {
                            sCLCB = _ds.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim();
                        }
                        else
                        {
                            sCLCB = _ds.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim();
                        }
                    }
                    else
                    {
                        if (bHSBZ)//含税
                        {
                            sCLCB = _ds.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim();
                        }
                        else
                        {
                            sCLCB = _ds.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim();
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 外购件是否已经在JGB中存在,不存在的给非报价产品!!
        /// </summary>
        /// <returns>返回TRUE 明细中已存在;返回FALSE,明细中不存在</returns>
        protected bool IsExist(string sXLXHID, string sXLGGID, string sST,string sDYDJ, string sJGBID, string sJGCIDS)
        {
            // Returns true as soon as the chosen query yields any row; the selected value 1 only
            // signals that a row exists.
            TDatabase _db = TContextDatabases.GetDatabase("DBERP");
            try
            {
                SqlBuilder _sql = new SqlBuilder(_db);
                DataSet _ds;
                // When IsJGEJGB holds for sJGBID, existence is checked in XLXSCLQD for a row with
                // WPID 'ZZZZ' instead of in XLXSJGBMX.
                if (XLBJDUtils.IsJGEJGB(sJGBID))//加工二价格不验证
                {
                    // DYDJID is compared directly here without isnull, so the caller's value must
                    // equal the stored value exactly.
                    _sql.Add("select 1 from XLXSCLQD where XLXSCLQD_XLXHID=:pTZ and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pBZ and XLXSCLQD_DYDJID=:pDYDJ and XLXSCLQD_WPID='ZZZZ'");
                    _sql.ParamByName("pTZ").Value = sXLXHID;
                    _sql.ParamByName("pXLGGID").Value = sXLGGID;
                    _sql.ParamByName("pBZ").Value = sST;
                    _sql.ParamByName("pDYDJ").Value = sDYDJ;
                    _ds = _db.OpenDataSet(_sql);
                    if (_ds.Tables[0].Rows.Count > 0)
                        return true;
                    return false;
                }
                // The other path uses the same scope as GetFromJGB: the JGC ID list when it is
                // given, otherwise the single JGBID. A null DYDJID is compared as ' '.
                _sql.Add(" select 1 from XLXSJGBMX where XLXSJGBMX_XLXHID=:pTZ and XLXSJGBMX_XLGGID=:pXLGGID and XLXSJGBMX_XLBZID=:pBZ and isnull(XLXSJGBMX_DYDJID,' ')=:pDYDJ ");
                if (!sJGCIDS.Trim().Equals(""))
                    _sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGCIDS.Trim()));
                else
                {
                    // Unlike GetFromJGB, sJGBID is passed without Trim, and sDYDJ is not turned
                    // into a space here.
                    _sql.Add("                                        and XLXSJGBMX_JGBID = :pJGBID ");
                    _sql.ParamByName("pJGBID").Value = sJGBID;
                }
                _sql.ParamByName("pTZ").Value = sXLXHID;
                _sql.ParamByName("pXLGGID").Value = sXLGGID;
                _sql.ParamByName("pBZ").Value = sST;
                _sql.ParamByName("pDYDJ").Value = sDYDJ;
                _ds = _db.OpenDataSet(_sql);
                if (_ds.Tables[0].Rows.Count > 0)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                // Any database error is shown to the user and reported as false, the same result
                // as "not found".
                this.ShowMessage(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 多下拉选项点击
        /// </summary>
        protected void btnCLCYZD_DropDown(object sender, EventArgs e)
        {
            // The node list is rebuilt on each drop-down. XDBJCP is always node 0 and the optional
            // node is node 1, so the index-based Enabled settings below depend on this order.
            this.btnCLCYZD.Nodes.Clear();
            this.btnCLCYZD.Nodes.Add(new gtTreeNode("XDBJCP", "修订报价产品"));
            TDatabase _db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder _sql = new SqlBuilder(_db);
            _sql.Clear();
            // Only the first XLXSBJYLZD row for this BJDID is used. Without any row, node 0 is
            // disabled and the optional node is never added.
            _sql.Add(" select XLXSBJYLZD_SQDH,XLXSBJYLZD_WPID,XLXSBJYLZD_WFID from XLXSBJYLZD where XLXSBJYLZD_BJDID=:pBJDID ");
            _sql.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            DataSet _ds = _db.OpenDataSet(_sql);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                // Node 0 is enabled when the workflow step ID is "0060" or the row's WPID is
                // "ZZZZ".
                string sBZSWID = TWorkflow.Utils.WFGetBZSWID(_ds.Tables[0].Rows[0]["XLXSBJYLZD_WFID"].ToString().Trim(), _ds.Tables[0].Rows[0]["XLXSBJYLZD_WPID"].ToString().Trim());
                if (sBZSWID.Equals("0060") || _ds.Tables[0].Rows[0]["XLXSBJYLZD_WPID"].ToString().Trim().Equals("ZZZZ"))
                {
                    this.btnCLCYZD.Nodes[0].Enabled = true;
                }
                else
                {
                    this.btnCLCYZD.Nodes[0].Enabled = false;
                }
                /*用量制定申请明细调整*/
                if (XLBJDUtils.GetQuotationConfig(100860064).ReserveAutoDetailFlag == "Y")
                {
                    this.btnCLCYZD.Nodes.Add(new gtTreeNode("YLZDMXTZ", "用量制定申请明细调整"));
                    btnCLCYZD.Nodes[1].Enabled = false;
                    if (sBZSWID.Equals("0010"))
                        btnCLCYZD.Nodes[1].Enabled = true;
                }
            }
            else this.btnCLCYZD.Nodes[0].Enabled = false;
            // This check runs last, so a MaterialFeeMethod of "4" in config 100860014 disables
            // node 0 even when the workflow test above enabled it.
            string strCLYLZJFS = string.Empty;
            BidFormConfig _xlxsbjpzxx = XLBJDUtils.GetQuotationConfig(100860014);
            if (!string.IsNullOrEmpty(_xlxsbjpzxx.MaterialFeeMethod)) strCLYLZJFS = _xlxsbjpzxx.MaterialFeeMethod;
            if (strCLYLZJFS.Equals("4")) btnCLCYZD.Nodes[0].Enabled = false;//根据设置修改为不能修订
            // The menu area is redrawn so the rebuilt node list reaches the client.
            MenuAreaUpdate();
        }

        /// <summary>
        /// 多下拉选项点击事件
        /// </summary>
        protected void btnCLCYZD_MenuItemClick(object sender, string value)
        {
            // Dispatches on the node values set in btnCLCYZD_DropDown. Any other value does
            // nothing.
            switch (value)
            {
                case "XDBJCP":
                    // ReviseQuoteProducts receives the trimmed BJDID from the form.
                    ReviseQuoteProducts(this.txtBJDID.Text.Trim());
                    break;
                case "YLZDMXTZ":
                    TPageParams _pageparams = new TPageParams();
                    // Opens the adjustment page for this BJDID and passes the client ID of
                    // btnRefresh1 to OpenModuleDialog.
                    _pageparams.UrlPath = "../Components/N_XLBJCL/CLYLZDSQTZOper.aspx";
                    _pageparams.AddString("BJDID", this.txtBJDID.Text.Trim());
                    OpenModuleDialog(102579007, _pageparams,this.btnRefresh1.ClientID);
                    break;
            }
        }
    }
}

/*
 * Finishes saving a cable sales quotation after the base page has written the header row, then
 * reloads the page. It first reads the source quotation named by the hidden txtOLDBJDID2 field. It
 * then branches on ctrlState: "I" for new, "C" for copy and "E" for edit. Inside one DBERP
 * transaction it writes price sources, copied detail, cost, factor, process-node, split, surcharge
 * and attachment rows, and it runs the price recalculations. Hidden "old" fields (txtOLDBJDID2,
 * txtOldJGBID, txtOLDXM, txtOLDTJ, txtOLDLJ) carry the comparison baseline between postbacks. They
 * advance only on a successful save and are restored when the save is rolled back. After the
 * commit the grid, attachments and spec history are refreshed and the base action decides the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.XMLData;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPROAS.OfferAsk;
using BraraRia.N_COMPRESS;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        #region Master_AfterSaveAction  自定义保存验证
        /// <summary>
        /// Runs after the base page has saved the quotation header. All detail, cost, factor and
        /// price-source writes below share one transaction on the DBERP database. On any exception
        /// they are rolled back, the error is shown and false is returned, so the base save action
        /// is skipped. On success the form is reloaded and the base action decides the final
        /// result.
        /// </summary>
        protected override bool Master_AfterSaveAction(Object sender, EventArgs e)
        {
            // On add, the workflow IDs are not taken from the current workflow. The status name is
            // then read from whatever the hidden fields already hold.
            if (State != TControlState.Add)
            {
                // Outside add mode the three hidden workflow fields are overwritten from
                // _CurWorkFlow. The status lookup on the next line and any later postback
                // therefore see the workflow of the record that was just saved.
                txtWFID.Value = _CurWorkFlow.WFID;
                txtWFINST.Value = _CurWorkFlow.WFInst.ToString();
                txtWPID.Value = _CurWorkFlow.WPID;
            }
            txtLCZT.Text = _CurWorkFlow.GetWPName(txtWFID.Value.Trim(), txtWPID.Value.Trim());

            #region 完成主表的保存
            // Outside a filter this holds the row count returned by SetXssxAfterSave. While a
            // filter is active it stays 0, so (page - 1) * size >= 0 holds on any page but 1. In
            // that case the page-index check after the grid reload always steps back one page, for
            // example from page 4 to page 3.
            int iMXPageCount = 0;
            // The display order is renumbered only when no detail filter is active. The returned
            // row count is used to adjust the page index below. When filtering, it stays 0.
            if (!IsFilterState())
            {
                // The call gets only the trimmed quotation ID, not the database object or the
                // transaction. It runs before the source header is read and before BeginTrans, so
                // the renumbering happens ahead of every copy and recalculation below.
                iMXPageCount = SetXssxAfterSave(txtBJDID.Text.Trim());
            }
            // The validation message from before this save is kept and shown after the new
            // messages. The field is cleared now so new checks start from an empty text.
            string sOldJJYZValidMsg = txtLogicValid.Value.Trim();
            txtLogicValid.Value = "";
            // Both start empty so that a missing source row leaves them unequal to any selected,
            // non-empty category or price table. That makes bIsCopy false and makes the "4"
            // split-ratio check treat the price table as changed.
            string sOldBJFLID = "";
            string sOldJGBID = "";
            // The source quotation header is read before the transaction starts. Its category,
            // price table, usage unit, payment term, bill type, note and applicant are used below
            // to decide what to copy and what to recalculate.
            TDatabase fDBERP = TContextDatabases.GetDatabase("DBERP");
            // This one SqlBuilder is reused for every statement in the method. Each statement
            // starts with SQL.Clear() before its text is added and its parameters are set by name.
            SqlBuilder SQL = new SqlBuilder(fDBERP);
            SQL.Clear();
            SQL.Add("select XLXSBJD_BJFLID,XLXSBJD_SYDWID,XLXSBJD_FKQXNR,XLXSBJD_PJLX,");
            SQL.Add("       XLXSBJD_BJRQ,XLXSBJD_JGBID,XLXSBJD_TJ,XLXSBJD_LJ,");
            SQL.Add("       XLXSBJD_BJSM,XLXSBJD_SQRGH ");
            SQL.Add("  from XLXSBJD");
            SQL.Add(" where XLXSBJD_BJDID=:pOLDBJDID");
            // The source ID is bound from the hidden field as it stands, without trimming. If it
            // holds no existing ID the query returns no rows, sOldBJFLID and sOldJGBID stay empty,
            // and the copy branch skips all of its work.
            SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
            // pDataSet is kept for the whole method. Every later read of Rows[0] sits inside the
            // copy branch's row-count check, which stops an index error when the source row is
            // missing.
            DataSet pDataSet = fDBERP.OpenDataSet(SQL);
            if (pDataSet.Tables[0].Rows.Count > 0)
            {
                sOldBJFLID = pDataSet.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                sOldJGBID = pDataSet.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim();
            }
            string jjyzSQL = "";
            // These three snapshots exist for the catch block. The try block moves txtOLDBJDID2,
            // txtOldJGBID and txtOLDXM to the new values before it commits. Without the restore, a
            // failed save would leave the page comparing against, and copying from, a quotation
            // whose rows were rolled back.
            string sPrevOLDBJDID2 = txtOLDBJDID2.Value;
            string sPrevOldJGBID = txtOldJGBID.Value;
            string sPrevOLDXM = txtOLDXM.Value;
            // The settings come from the category now selected on the form, not the source's
            // category. Every later branch uses them: the price-source configuration, the copper
            // and aluminium material IDs, the minimum-price source category, TZYLBL and the
            // display names.
            ComponentCategoryInfo pBJFLXXInfo = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            // The quotation configuration with ID 100860000 is read once. Its BidUnitSubtotal,
            // SubmitGroupSplitRatio and AuxiliaryCategoryFlag values steer the copy and
            // recalculation decisions in the rest of the method.
            BidFormConfig pXLXSBJPZXXInfo = XLBJDUtils.GetQuotationConfig(100860000);
            try
            {
                // Every write from here to CommitTrans goes through fDBERP inside this one
                // transaction. The header lookup above has already run and is not repeated.
                fDBERP.BeginTrans();
                bool bIsCopy = false;
                // Decides whether the prices of a copied quotation are carried over unchanged
                // instead of being recalculated. That needs a non-empty source category and the
                // same category and price table as the source. The control state must be "C" and
                // the bid-unit subtotal setting in configuration 100860000 must be "Y". When the
                // source row is missing, sOldBJFLID stays empty and this is always false.
                if (!sOldBJFLID.Equals("") && !sOldBJFLID.Equals("") && CategoryCombo.SelectedValue.Trim().Equals(sOldBJFLID)
                    && cbxJGBID.SelectedValue.Trim().Equals(sOldJGBID) && ctrlState.Value.Equals("C") && pXLXSBJPZXXInfo.BidUnitSubtotal.Equals("Y"))
                {
                    // A straight copy changes several later choices. The detail insert keeps the
                    // source's minimum-price columns, all twenty factor columns are copied, no
                    // usage-unit, payment-term or bill-type factor is rebuilt, and prices are
                    // neither recalculated nor merged. The result mirrors the source quotation
                    // apart from IDs and maintainer data.
                    bIsCopy = true;
                }
                // Price sources are handled only for new ("I") and copied ("C") records. Edited
                // records ("E") go through the branch below, which only rewrites them when the
                // copper or aluminium price changed.
                if (ctrlState.Value.Equals("I") || ctrlState.Value.Equals("C"))
                {
                    // With bIsCopy the source quotation's material and item price-source rows are
                    // duplicated under the new ID, so the copy keeps the old prices. Only the
                    // maintainer name, ID and time are set fresh.
                    if (ctrlState.Value.Equals("C") && bIsCopy)
                    {
                        SQL.Clear();
                        // Every price column is copied from the source rows, including the
                        // secondary-source group whose names end in 1. Only BJDID is replaced by
                        // the new ID, and the three maintainer columns are bound as parameters.
                        SQL.Add("insert into XLXSBJDCLHQ(XLXSBJDCLHQ_BJDID,XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_WSJG,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_WSJGF,XLXSBJDCLHQ_HSJGF,");
                        SQL.Add("                        XLXSBJDCLHQ_JGYBJCLID1,XLXSBJDCLHQ_WSJG1,XLXSBJDCLHQ_HSJG1,XLXSBJDCLHQ_JGBL1, ");
                        SQL.Add("                        XLXSBJDCLHQ_WHR,XLXSBJDCLHQ_WHRID,XLXSBJDCLHQ_WHSJ)");
                        SQL.Add("        select :pBJDID, XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_WSJG,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_WSJGF,XLXSBJDCLHQ_HSJGF,");
                        SQL.Add("        XLXSBJDCLHQ_JGYBJCLID1,XLXSBJDCLHQ_WSJG1,XLXSBJDCLHQ_HSJG1,XLXSBJDCLHQ_JGBL1,");
                        SQL.Add("          :pWHR,:pWHRID,:pWHSJ ");
                        SQL.Add("         from XLXSBJDCLHQ");
                        SQL.Add("         where XLXSBJDCLHQ_BJDID= :pOldBJDID ");
                        // The new ID is trimmed before binding. The source ID is bound exactly as
                        // the hidden field holds it, the same way as in the header lookup.
                        SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                        SQL.ParamByName("pOldBJDID").Value = txtOLDBJDID2.Value;
                        SQL.ParamByName("pWHR").Value = CurSession.UserName;
                        SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                        // Each statement reads DateTime.Now on its own, so the maintainer times of
                        // the material and item rows can differ by the few moments between the two
                        // inserts.
                        SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        fDBERP.ExecSQL(SQL);

                        SQL.Clear();
                        // Item price-source rows, keyed by WLID, are copied with the same column
                        // layout and rules as the material rows above. The two tables stay
                        // consistent for the copy.
                        SQL.Add("insert into XLXSBJDWLHQ(XLXSBJDWLHQ_BJDID,XLXSBJDWLHQ_WLID,XLXSBJDWLHQ_WSJG,XLXSBJDWLHQ_HSJG,XLXSBJDWLHQ_WSJGF,XLXSBJDWLHQ_HSJGF,");
                        SQL.Add("                        XLXSBJDWLHQ_JGYBJCLID1,XLXSBJDWLHQ_WSJG1,XLXSBJDWLHQ_HSJG1,XLXSBJDWLHQ_JGBL1,");
                        SQL.Add("                        XLXSBJDWLHQ_WHR,XLXSBJDWLHQ_WHRID,XLXSBJDWLHQ_WHSJ)");
                        SQL.Add("        select :pBJDID, XLXSBJDWLHQ_WLID,XLXSBJDWLHQ_WSJG,XLXSBJDWLHQ_HSJG,XLXSBJDWLHQ_WSJGF,XLXSBJDWLHQ_HSJGF, ");
                        SQL.Add("        XLXSBJDWLHQ_JGYBJCLID1,XLXSBJDWLHQ_WSJG1,XLXSBJDWLHQ_HSJG1,XLXSBJDWLHQ_JGBL1,");
                        SQL.Add("          :pWHR,:pWHRID,:pWHSJ ");
                        SQL.Add("         from XLXSBJDWLHQ");
                        SQL.Add("         where XLXSBJDWLHQ_BJDID= :pOldBJDID ");
                        SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                        SQL.ParamByName("pOldBJDID").Value = txtOLDBJDID2.Value;
                        SQL.ParamByName("pWHR").Value = CurSession.UserName;
                        SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                        SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        fDBERP.ExecSQL(SQL);
                    }
                    else
                    {
                        // Without a straight copy, price sources are built from the configured
                        // source for the category. Which builder runs depends on whether the
                        // selected price table is recognised by IsJGEJGB. For other tables, rows
                        // are written only when the category's JLBJDHQChecked flag is set.
                        // Otherwise none are written here.
                        if (XLBJDUtils.IsJGEJGB(cbxJGBID.SelectedValue.Trim()))
                        {
                            // The helper receives the category's price-source setting, the
                            // quotation date and the tax-included flag. It also gets the
                            // category's copper and aluminium material IDs with the current copper
                            // and aluminium prices from the form. The trimmed price table ID is
                            // the last argument.
                            XLBJDUtils.InsertXLXSBJDCLHQ_WLHQ(fDBERP, SQL, pBJFLXXInfo.XLXSBJFL_BJDHQLY, txtBJDID.Text.Trim(), datQuotationDate.Text.Trim(), TaxInclusiveCheck.Checked,
                                pBJFLXXInfo.XLXSBJFL_TBJCLID, pBJFLXXInfo.XLXSBJFL_LBJCLID, txtTJ.Value, txtLJ.Value, CurSession.UserName, CurSession.UserId, cbxJGBID.SelectedValue.Trim());
                        }
                        else
                        {
                            // Tables not recognised by IsJGEJGB get price-source rows only when
                            // this category flag is set. Without it the new quotation starts with
                            // no material or item price-source rows from this step.
                            if (pBJFLXXInfo.JLBJDHQChecked())
                            {
                                // This variant does not get the form's copper and aluminium prices
                                // or the tax flag. Those are applied by the separate update call
                                // that follows it.
                                XLBJDUtils.InsertXLXSBJDCLHQ_WLHQ_WithJGBHQ(fDBERP, SQL, pBJFLXXInfo.XLXSBJFL_BJDHQLY, txtBJDID.Text.Trim(), datQuotationDate.Text.Trim(), CurSession.UserName, CurSession.UserId, cbxJGBID.SelectedValue.Trim());
                                // This runs after the price-table rows are inserted so that the
                                // copper and aluminium prices entered on the form overwrite the
                                // matching material rows.
                                XLBJDUtils.UpdateBJDHQByTLJ(fDBERP, SQL, txtBJDID.Text.Trim(), pBJFLXXInfo.XLXSBJFL_TBJCLID, pBJFLXXInfo.XLXSBJFL_LBJCLID, txtTJ.Value, txtLJ.Value,
                                    TaxInclusiveCheck.Checked, CurSession.UserId, CurSession.UserName);
                            }
                        }
                    }
                }
                else if (ctrlState.Value.Equals("E"))
                {
                    // The price sources are rewritten only when the copper or aluminium price
                    // differs from the value remembered at the last load or save. The remembered
                    // values are reset at the end of this method, so saving twice without changes
                    // does nothing here.
                    if (!txtOLDTJ.Value.Equals(txtTJ.Value.ToString()) || !txtOLDLJ.Value.Equals(txtLJ.Value.ToString()))
                    {
                        // Both the copper and the aluminium price are passed together with the
                        // tax-included flag, even when only one of them changed. The helper
                        // receives everything it needs to rewrite both material rows.
                        XLBJDUtils.UpdateBJDHQByTLJ(fDBERP, SQL, txtBJDID.Text.Trim(), pBJFLXXInfo.XLXSBJFL_TBJCLID, pBJFLXXInfo.XLXSBJFL_LBJCLID, txtTJ.Value, txtLJ.Value,
                            TaxInclusiveCheck.Checked, CurSession.UserId, CurSession.UserName);
                    }
                }

                // Everything in this block copies child data from the source quotation
                // (txtOLDBJDID2) to the new one (txtBJDID). It depends on the source header having
                // been found above. With no source row, nothing is copied.
                if (ctrlState.Value.Equals("C"))
                {
                    // For a copy with no source header, every step inside is skipped. The
                    // quotation then gets only the price-source handling above and the
                    // post-processing below, which runs only when CanCopyMX is "N".
                    if (pDataSet.Tables[0].Rows.Count > 0)
                    {
                        SQL.Clear();
                        // The header note is overwritten after the base save, so whatever the form
                        // held for it is replaced by the source's trimmed note.
                        SQL.Add("update XLXSBJD set XLXSBJD_BJSM=:pBJSM");
                        SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                        // The quotation note comes from the source record, not from the form.
                        SQL.ParamByName("pBJSM").Value = pDataSet.Tables[0].Rows[0]["XLXSBJD_BJSM"].ToString().Trim();
                        SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                        fDBERP.ExecSQL(SQL);

                        // Detail lines and their dependants are copied only when CanCopyMX is "Y".
                        // With "N" the record is treated like a fresh save further down.
                        if (CanCopyMX.Value.Equals("Y"))
                        {
                            // This applies when the category names the source category as its
                            // minimum-price source and prices are not carried straight over. Each
                            // copied line then records the old product price as its minimum price
                            // (ZDXJ and TZQZDXJ), sets the adjusted minimum (TZZDXJ) to 0, and
                            // links back to the source quotation ID and line number.
                            if (!pBJFLXXInfo.XLXSBJFL_ZDXJQZBJDFL.Equals("") 
                                && pBJFLXXInfo.XLXSBJFL_ZDXJQZBJDFL.Equals(pDataSet.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim())
                                && !bIsCopy)
                            {
                                SQL.Clear();
                                SQL.Add(" insert into XLXSBJDMX( ");
                                // The column list and the select list below are matched by
                                // position, not by name. A column added or moved in one list must
                                // be added or moved at the same position in the other, or values
                                // land in the wrong columns.
                                SQL.Add("    XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID,XLXSBJDMX_XDXLXHID, XLXSBJDMX_XLGGID, ");
                                SQL.Add("    XLXSBJDMX_XLBZID,XLXSBJDMX_XDXLBZID, XLXSBJDMX_DYDJID, XLXSBJDMX_XLYSID, XLXSBJDMX_BJCP,XLXSBJDMX_GYKH,XLXSBJDMX_PWQDID,XLXSBJDMX_PWQDWLMC,XLXSBJDMX_PWQDMS,XLXSBJDMX_BJCPSD,XLXSBJDMX_WGCPBZ, ");
                                SQL.Add("    XLXSBJDMX_JLDW, XLXSBJDMX_BJSL, XLXSBJDMX_JGBBJ,XLXSBJDMX_LSJGBBJ, XLXSBJDMX_TZQZDXJ,XLXSBJDMX_TZZDXJ,XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ, XLXSBJDMX_TZQBJJE,XLXSBJDMX_BJJE, XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL, ");
                                SQL.Add("    XLXSBJDMX_YXJJCL,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_BJDHQCLCBTZ,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_BZ, XLXSBJDMX_DZSC,XLXSBJDMX_WHRID, XLXSBJDMX_WHR, XLXSBJDMX_WHSJ,");
                                SQL.Add("    XLXSBJDMX_TZBJJE,XLXSBJDMX_BJSDBZ,XLXSBJDMX_PJJE,XLXSBJDMX_JSYCBZ,XLXSBJDMX_CLCBJCLSDBZ,XLXSBJDMX_JMBGS,XLXSBJDMX_YXJG,XLXSBJDMX_YZ,XLXSBJDMX_YSCP,XLXSBJDMX_KHWLID,XLXSBJDMX_FBH,XLXSBJDMX_CPBJXJ,XLXSBJDMX_BJXJKD,XLXSBJDMX_BJXJJJ,XLXSBJDMX_BJJEXJ, ");
                                SQL.Add("    XLXSBJDMX_ZDXJ,XLXSBJDMX_ZDXJJCL,XLXSBJDMX_JSJG,XLXSBJDMX_JSJJE,XLXSBJDMX_JSJJCL,XLXSBJDMX_ZHCPMLMC,XLXSBJDMX_CPMLMC,XLXSBJDMX_BJLY,XLXSBJDMX_BJTJCZ,XLXSBJDMX_JGBBJGXSJ,XLXSBJDMX_JGBBJTZ,XLXSBJDMX_JGFBZ,XLXSBJDMX_ZDXJBJDID,XLXSBJDMX_ZDXJBJDXH ");
                                SQL.Add("   ) ");
                                SQL.Add("  select");
                                // XH and XSSX are copied unchanged, so the new lines keep the
                                // source's line numbers and order. The factor, cost, usage-ratio,
                                // process-node and split copies below also key on these numbers,
                                // and so they stay attached to the right lines.
                                SQL.Add("    :pBJDID, XLXSBJDMX_XH, XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID,XLXSBJDMX_XDXLXHID, XLXSBJDMX_XLGGID, ");
                                SQL.Add("    XLXSBJDMX_XLBZID,XLXSBJDMX_XDXLBZID, XLXSBJDMX_DYDJID, XLXSBJDMX_XLYSID, XLXSBJDMX_BJCP,XLXSBJDMX_GYKH,XLXSBJDMX_PWQDID,XLXSBJDMX_PWQDWLMC,XLXSBJDMX_PWQDMS,XLXSBJDMX_BJCPSD,XLXSBJDMX_WGCPBZ, ");
                                // In this select list the TZQZDXJ position receives XLXSBJDMX_CPBJ
                                // and the TZZDXJ position receives the literal 0. The old product
                                // price becomes the pre-adjustment minimum and the adjustment is
                                // reset.
                                SQL.Add("    XLXSBJDMX_JLDW, XLXSBJDMX_BJSL, XLXSBJDMX_JGBBJ,XLXSBJDMX_LSJGBBJ, XLXSBJDMX_CPBJ,0,XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ, XLXSBJDMX_TZQBJJE,XLXSBJDMX_BJJE, XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL, ");
                                SQL.Add("    XLXSBJDMX_YXJJCL,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_BJDHQCLCBTZ,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_BZ, XLXSBJDMX_DZSC,:pWHRID, :pWHR, :pWHSJ,");
                                SQL.Add("    XLXSBJDMX_TZBJJE,XLXSBJDMX_BJSDBZ,XLXSBJDMX_PJJE,XLXSBJDMX_JSYCBZ,XLXSBJDMX_CLCBJCLSDBZ,XLXSBJDMX_JMBGS,XLXSBJDMX_YXJG,XLXSBJDMX_YZ,XLXSBJDMX_YSCP,XLXSBJDMX_KHWLID,XLXSBJDMX_FBH,XLXSBJDMX_CPBJXJ,XLXSBJDMX_BJXJKD,XLXSBJDMX_BJXJJJ,XLXSBJDMX_BJJEXJ, ");
                                SQL.Add("    XLXSBJDMX_CPBJ as ZDXJ,XLXSBJDMX_ZDXJJCL,XLXSBJDMX_JSJG,XLXSBJDMX_JSJJE,XLXSBJDMX_JSJJCL,XLXSBJDMX_ZHCPMLMC,XLXSBJDMX_CPMLMC,XLXSBJDMX_BJLY,XLXSBJDMX_BJTJCZ,XLXSBJDMX_JGBBJGXSJ,XLXSBJDMX_JGBBJTZ,XLXSBJDMX_JGFBZ,XLXSBJDMX_BJDID,XLXSBJDMX_XH ");
                                SQL.Add("  from XLXSBJDMX");
                                SQL.Add(" where XLXSBJDMX_BJDID=:pOLDBJDID");
                                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                                SQL.ParamByName("pWHRID").Value    = CurSession.UserId;
                                SQL.ParamByName("pWHR").Value      = CurSession.UserName;
                                SQL.ParamByName("pWHSJ").Value     = System.DateTime.Now;
                                fDBERP.ExecSQL(SQL);
                            }
                            else
                            {
                                // In the plain copy every detail column, including the
                                // minimum-price link columns, is copied as it stands. Only the
                                // quotation ID and the maintainer fields change.
                                SQL.Clear();
                                SQL.Add(" insert into XLXSBJDMX( ");
                                // This list matches the column list of the minimum-price insert
                                // above. Only the select list differs, which keeps both paths
                                // producing the same row shape.
                                SQL.Add("    XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID,XLXSBJDMX_XDXLXHID, XLXSBJDMX_XLGGID, ");
                                SQL.Add("    XLXSBJDMX_XLBZID,XLXSBJDMX_XDXLBZID, XLXSBJDMX_DYDJID, XLXSBJDMX_XLYSID, XLXSBJDMX_BJCP,XLXSBJDMX_GYKH,XLXSBJDMX_PWQDID,XLXSBJDMX_PWQDWLMC,XLXSBJDMX_PWQDMS,XLXSBJDMX_BJCPSD,XLXSBJDMX_WGCPBZ, ");
                                SQL.Add("    XLXSBJDMX_JLDW, XLXSBJDMX_BJSL, XLXSBJDMX_JGBBJ,XLXSBJDMX_LSJGBBJ, XLXSBJDMX_TZQZDXJ,XLXSBJDMX_TZZDXJ,XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ, XLXSBJDMX_TZQBJJE,XLXSBJDMX_BJJE, XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL, ");
                                SQL.Add("    XLXSBJDMX_YXJJCL,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_BJDHQCLCBTZ,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_BZ, XLXSBJDMX_DZSC,XLXSBJDMX_WHRID, XLXSBJDMX_WHR, XLXSBJDMX_WHSJ,");
                                SQL.Add("    XLXSBJDMX_TZBJJE,XLXSBJDMX_BJSDBZ,XLXSBJDMX_PJJE,XLXSBJDMX_JSYCBZ,XLXSBJDMX_CLCBJCLSDBZ,XLXSBJDMX_JMBGS,XLXSBJDMX_YXJG,XLXSBJDMX_YZ,XLXSBJDMX_YSCP,XLXSBJDMX_KHWLID,XLXSBJDMX_FBH,XLXSBJDMX_CPBJXJ,XLXSBJDMX_BJXJKD,XLXSBJDMX_BJXJJJ,XLXSBJDMX_BJJEXJ, ");
                                SQL.Add("    XLXSBJDMX_ZDXJ,XLXSBJDMX_ZDXJJCL,XLXSBJDMX_JSJG,XLXSBJDMX_JSJJE,XLXSBJDMX_JSJJCL,XLXSBJDMX_ZHCPMLMC,XLXSBJDMX_CPMLMC,XLXSBJDMX_BJLY,XLXSBJDMX_BJTJCZ,XLXSBJDMX_JGBBJGXSJ,XLXSBJDMX_JGBBJTZ,XLXSBJDMX_JGFBZ,XLXSBJDMX_ZDXJBJDID,XLXSBJDMX_ZDXJBJDXH");
                                SQL.Add("   ) ");
                                SQL.Add("  select");
                                SQL.Add("    :pBJDID, XLXSBJDMX_XH, XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID,XLXSBJDMX_XDXLXHID, XLXSBJDMX_XLGGID, ");
                                SQL.Add("    XLXSBJDMX_XLBZID,XLXSBJDMX_XDXLBZID, XLXSBJDMX_DYDJID, XLXSBJDMX_XLYSID, XLXSBJDMX_BJCP,XLXSBJDMX_GYKH,XLXSBJDMX_PWQDID,XLXSBJDMX_PWQDWLMC,XLXSBJDMX_PWQDMS,XLXSBJDMX_BJCPSD,XLXSBJDMX_WGCPBZ, ");
                                SQL.Add("    XLXSBJDMX_JLDW, XLXSBJDMX_BJSL, XLXSBJDMX_JGBBJ,XLXSBJDMX_LSJGBBJ, XLXSBJDMX_TZQZDXJ,XLXSBJDMX_TZZDXJ,XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ, XLXSBJDMX_TZQBJJE,XLXSBJDMX_BJJE, XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL, ");
                                SQL.Add("    XLXSBJDMX_YXJJCL,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_BJDHQCLCBTZ,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_BZ, XLXSBJDMX_DZSC,:pWHRID, :pWHR, :pWHSJ,");
                                SQL.Add("    XLXSBJDMX_TZBJJE,XLXSBJDMX_BJSDBZ,XLXSBJDMX_PJJE,XLXSBJDMX_JSYCBZ,XLXSBJDMX_CLCBJCLSDBZ,XLXSBJDMX_JMBGS,XLXSBJDMX_YXJG,XLXSBJDMX_YZ,XLXSBJDMX_YSCP,XLXSBJDMX_KHWLID,XLXSBJDMX_FBH,XLXSBJDMX_CPBJXJ,XLXSBJDMX_BJXJKD,XLXSBJDMX_BJXJJJ,XLXSBJDMX_BJJEXJ, ");
                                // Here ZDXJBJDID and ZDXJBJDXH are copied from the source's own
                                // link columns. A chain of copies therefore keeps pointing at the
                                // quotation that first supplied the minimum price, not at the
                                // immediate source.
                                SQL.Add("    XLXSBJDMX_ZDXJ,XLXSBJDMX_ZDXJJCL,XLXSBJDMX_JSJG,XLXSBJDMX_JSJJE,XLXSBJDMX_JSJJCL,XLXSBJDMX_ZHCPMLMC,XLXSBJDMX_CPMLMC,XLXSBJDMX_BJLY,XLXSBJDMX_BJTJCZ,XLXSBJDMX_JGBBJGXSJ,XLXSBJDMX_JGBBJTZ,XLXSBJDMX_JGFBZ,XLXSBJDMX_ZDXJBJDID,XLXSBJDMX_ZDXJBJDXH");
                                SQL.Add("  from XLXSBJDMX");
                                SQL.Add(" where XLXSBJDMX_BJDID=:pOLDBJDID");
                                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                                SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                                SQL.ParamByName("pWHR").Value = CurSession.UserName;
                                SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                fDBERP.ExecSQL(SQL);
                            }
                            // The submit-group split setting is checked for the digits it
                            // contains. With "3", lines whose price source is 'SSJGBBJ' are always
                            // reset to a blank. With "4", they are reset only when the price table
                            // changed from the source. Both cases run before any recalculation
                            // below, so those lines are not left marked with that source.
                            if (pXLXSBJPZXXInfo.SubmitGroupSplitRatio.Contains("3"))
                            {
                                SQL.Clear();
                                // The source marker is replaced by a single space rather than null
                                // or an empty string. Later checks that read BJLY therefore see a
                                // blank value.
                                SQL.Add("update XLXSBJDMX set XLXSBJDMX_BJLY=' ' ");
                                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_BJLY='SSJGBBJ' ");
                                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                fDBERP.ExecSQL(SQL);
                            }
                            else if (pXLXSBJPZXXInfo.SubmitGroupSplitRatio.Contains("4") && sOldJGBID != cbxJGBID.SelectedValue.Trim())
                            {
                                // For example, a ratio of "34" takes only the "3" branch and
                                // always clears the marker. A ratio of "4" clears it only when the
                                // selected price table differs from the source's. A ratio without
                                // either digit leaves BJLY as copied.
                                SQL.Clear();
                                SQL.Add("update XLXSBJDMX set XLXSBJDMX_BJLY=' ' ");
                                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_BJLY='SSJGBBJ' ");
                                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                fDBERP.ExecSQL(SQL);
                            }

                            // The factor values are copied row for row, keyed by line number, so
                            // they stay aligned with the copied detail lines.
                            SQL.Clear();
                            // Ten factor values and YSJDZ are copied per line number. BJDID is the
                            // only column that changes, and no maintainer columns exist in this
                            // table's insert.
                            SQL.Add(" insert into XLXSBJDJJYZ( ");
                            SQL.Add("    XLXSBJDJJYZ_BJDID,XLXSBJDJJYZ_XH,XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05, ");
                            SQL.Add("         XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10,XLXSBJDJJYZ_YSJDZ");
                            SQL.Add("   ) ");
                            SQL.Add("  select :pBJDID,XLXSBJDJJYZ_XH,XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05, ");
                            SQL.Add("         XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10,XLXSBJDJJYZ_YSJDZ  ");
                            SQL.Add("  from XLXSBJDJJYZ");
                            SQL.Add(" where XLXSBJDJJYZ_BJDID=:pOLDBJDID");
                            SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                            SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                            fDBERP.ExecSQL(SQL);

                            // The material cost breakdown is copied with all 80 quantity, unit
                            // price and material ID slots. The column lists in the insert and the
                            // select must stay in the same order, slot for slot.
                            SQL.Clear();
                            SQL.Add(" insert into XLXSBJDCLCB( ");
                            SQL.Add("        XLXSBJDCLCB_BJDID,XLXSBJDCLCB_XH,XLXSBJDCLCB_BJCP,XLXSBJDCLCB_JLDW,XLXSBJDCLCB_BJSL, ");
                            SQL.Add("        XLXSBJDCLCB_XLXHID,XLXSBJDCLCB_XLGGID,XLXSBJDCLCB_XLBZID,XLXSBJDCLCB_DYDJID,XLXSBJDCLCB_XLYSID,");
                            SQL.Add("        XLXSBJDCLCB_CLSL01,XLXSBJDCLCB_CLSL02,XLXSBJDCLCB_CLSL03,XLXSBJDCLCB_CLSL04,XLXSBJDCLCB_CLSL05,XLXSBJDCLCB_CLSL06,XLXSBJDCLCB_CLSL07,XLXSBJDCLCB_CLSL08,XLXSBJDCLCB_CLSL09,XLXSBJDCLCB_CLSL10,");
                            SQL.Add("        XLXSBJDCLCB_CLSL11,XLXSBJDCLCB_CLSL12,XLXSBJDCLCB_CLSL13,XLXSBJDCLCB_CLSL14,XLXSBJDCLCB_CLSL15,XLXSBJDCLCB_CLSL16,XLXSBJDCLCB_CLSL17,XLXSBJDCLCB_CLSL18,XLXSBJDCLCB_CLSL19,XLXSBJDCLCB_CLSL20,");
                            SQL.Add("        XLXSBJDCLCB_CLSL21,XLXSBJDCLCB_CLSL22,XLXSBJDCLCB_CLSL23,XLXSBJDCLCB_CLSL24,XLXSBJDCLCB_CLSL25,XLXSBJDCLCB_CLSL26,XLXSBJDCLCB_CLSL27,XLXSBJDCLCB_CLSL28,XLXSBJDCLCB_CLSL29,XLXSBJDCLCB_CLSL30,");
                            SQL.Add("        XLXSBJDCLCB_CLSL31,XLXSBJDCLCB_CLSL32,XLXSBJDCLCB_CLSL33,XLXSBJDCLCB_CLSL34,XLXSBJDCLCB_CLSL35,XLXSBJDCLCB_CLSL36,XLXSBJDCLCB_CLSL37,XLXSBJDCLCB_CLSL38,XLXSBJDCLCB_CLSL39,XLXSBJDCLCB_CLSL40,");
                            SQL.Add("        XLXSBJDCLCB_CLSL41,XLXSBJDCLCB_CLSL42,XLXSBJDCLCB_CLSL43,XLXSBJDCLCB_CLSL44,XLXSBJDCLCB_CLSL45,XLXSBJDCLCB_CLSL46,XLXSBJDCLCB_CLSL47,XLXSBJDCLCB_CLSL48,XLXSBJDCLCB_CLSL49,XLXSBJDCLCB_CLSL50,");
                            SQL.Add("        XLXSBJDCLCB_CLSL51,XLXSBJDCLCB_CLSL52,XLXSBJDCLCB_CLSL53,XLXSBJDCLCB_CLSL54,XLXSBJDCLCB_CLSL55,XLXSBJDCLCB_CLSL56,XLXSBJDCLCB_CLSL57,XLXSBJDCLCB_CLSL58,XLXSBJDCLCB_CLSL59,XLXSBJDCLCB_CLSL60,");
                            SQL.Add("        XLXSBJDCLCB_CLSL61,XLXSBJDCLCB_CLSL62,XLXSBJDCLCB_CLSL63,XLXSBJDCLCB_CLSL64,XLXSBJDCLCB_CLSL65,XLXSBJDCLCB_CLSL66,XLXSBJDCLCB_CLSL67,XLXSBJDCLCB_CLSL68,XLXSBJDCLCB_CLSL69,XLXSBJDCLCB_CLSL70,");
                            SQL.Add("        XLXSBJDCLCB_CLSL71,XLXSBJDCLCB_CLSL72,XLXSBJDCLCB_CLSL73,XLXSBJDCLCB_CLSL74,XLXSBJDCLCB_CLSL75,XLXSBJDCLCB_CLSL76,XLXSBJDCLCB_CLSL77,XLXSBJDCLCB_CLSL78,XLXSBJDCLCB_CLSL79,XLXSBJDCLCB_CLSL80,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ01,XLXSBJDCLCB_CLDJ02,XLXSBJDCLCB_CLDJ03,XLXSBJDCLCB_CLDJ04,XLXSBJDCLCB_CLDJ05,XLXSBJDCLCB_CLDJ06,XLXSBJDCLCB_CLDJ07,XLXSBJDCLCB_CLDJ08,XLXSBJDCLCB_CLDJ09,XLXSBJDCLCB_CLDJ10,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ11,XLXSBJDCLCB_CLDJ12,XLXSBJDCLCB_CLDJ13,XLXSBJDCLCB_CLDJ14,XLXSBJDCLCB_CLDJ15,XLXSBJDCLCB_CLDJ16,XLXSBJDCLCB_CLDJ17,XLXSBJDCLCB_CLDJ18,XLXSBJDCLCB_CLDJ19,XLXSBJDCLCB_CLDJ20,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ21,XLXSBJDCLCB_CLDJ22,XLXSBJDCLCB_CLDJ23,XLXSBJDCLCB_CLDJ24,XLXSBJDCLCB_CLDJ25,XLXSBJDCLCB_CLDJ26,XLXSBJDCLCB_CLDJ27,XLXSBJDCLCB_CLDJ28,XLXSBJDCLCB_CLDJ29,XLXSBJDCLCB_CLDJ30,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ31,XLXSBJDCLCB_CLDJ32,XLXSBJDCLCB_CLDJ33,XLXSBJDCLCB_CLDJ34,XLXSBJDCLCB_CLDJ35,XLXSBJDCLCB_CLDJ36,XLXSBJDCLCB_CLDJ37,XLXSBJDCLCB_CLDJ38,XLXSBJDCLCB_CLDJ39,XLXSBJDCLCB_CLDJ40,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ41,XLXSBJDCLCB_CLDJ42,XLXSBJDCLCB_CLDJ43,XLXSBJDCLCB_CLDJ44,XLXSBJDCLCB_CLDJ45,XLXSBJDCLCB_CLDJ46,XLXSBJDCLCB_CLDJ47,XLXSBJDCLCB_CLDJ48,XLXSBJDCLCB_CLDJ49,XLXSBJDCLCB_CLDJ50,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ51,XLXSBJDCLCB_CLDJ52,XLXSBJDCLCB_CLDJ53,XLXSBJDCLCB_CLDJ54,XLXSBJDCLCB_CLDJ55,XLXSBJDCLCB_CLDJ56,XLXSBJDCLCB_CLDJ57,XLXSBJDCLCB_CLDJ58,XLXSBJDCLCB_CLDJ59,XLXSBJDCLCB_CLDJ60,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ61,XLXSBJDCLCB_CLDJ62,XLXSBJDCLCB_CLDJ63,XLXSBJDCLCB_CLDJ64,XLXSBJDCLCB_CLDJ65,XLXSBJDCLCB_CLDJ66,XLXSBJDCLCB_CLDJ67,XLXSBJDCLCB_CLDJ68,XLXSBJDCLCB_CLDJ69,XLXSBJDCLCB_CLDJ70,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ71,XLXSBJDCLCB_CLDJ72,XLXSBJDCLCB_CLDJ73,XLXSBJDCLCB_CLDJ74,XLXSBJDCLCB_CLDJ75,XLXSBJDCLCB_CLDJ76,XLXSBJDCLCB_CLDJ77,XLXSBJDCLCB_CLDJ78,XLXSBJDCLCB_CLDJ79,XLXSBJDCLCB_CLDJ80,");
                            SQL.Add("        XLXSBJDCLCB_CLID01,XLXSBJDCLCB_CLID02,XLXSBJDCLCB_CLID03,XLXSBJDCLCB_CLID04,XLXSBJDCLCB_CLID05,XLXSBJDCLCB_CLID06,XLXSBJDCLCB_CLID07,XLXSBJDCLCB_CLID08,XLXSBJDCLCB_CLID09,XLXSBJDCLCB_CLID10,");
                            SQL.Add("        XLXSBJDCLCB_CLID11,XLXSBJDCLCB_CLID12,XLXSBJDCLCB_CLID13,XLXSBJDCLCB_CLID14,XLXSBJDCLCB_CLID15,XLXSBJDCLCB_CLID16,XLXSBJDCLCB_CLID17,XLXSBJDCLCB_CLID18,XLXSBJDCLCB_CLID19,XLXSBJDCLCB_CLID20,");
                            SQL.Add("        XLXSBJDCLCB_CLID21,XLXSBJDCLCB_CLID22,XLXSBJDCLCB_CLID23,XLXSBJDCLCB_CLID24,XLXSBJDCLCB_CLID25,XLXSBJDCLCB_CLID26,XLXSBJDCLCB_CLID27,XLXSBJDCLCB_CLID28,XLXSBJDCLCB_CLID29,XLXSBJDCLCB_CLID30,");
                            SQL.Add("        XLXSBJDCLCB_CLID31,XLXSBJDCLCB_CLID32,XLXSBJDCLCB_CLID33,XLXSBJDCLCB_CLID34,XLXSBJDCLCB_CLID35,XLXSBJDCLCB_CLID36,XLXSBJDCLCB_CLID37,XLXSBJDCLCB_CLID38,XLXSBJDCLCB_CLID39,XLXSBJDCLCB_CLID40,");
                            SQL.Add("        XLXSBJDCLCB_CLID41,XLXSBJDCLCB_CLID42,XLXSBJDCLCB_CLID43,XLXSBJDCLCB_CLID44,XLXSBJDCLCB_CLID45,XLXSBJDCLCB_CLID46,XLXSBJDCLCB_CLID47,XLXSBJDCLCB_CLID48,XLXSBJDCLCB_CLID49,XLXSBJDCLCB_CLID50,");
                            SQL.Add("        XLXSBJDCLCB_CLID51,XLXSBJDCLCB_CLID52,XLXSBJDCLCB_CLID53,XLXSBJDCLCB_CLID54,XLXSBJDCLCB_CLID55,XLXSBJDCLCB_CLID56,XLXSBJDCLCB_CLID57,XLXSBJDCLCB_CLID58,XLXSBJDCLCB_CLID59,XLXSBJDCLCB_CLID60,");
                            SQL.Add("        XLXSBJDCLCB_CLID61,XLXSBJDCLCB_CLID62,XLXSBJDCLCB_CLID63,XLXSBJDCLCB_CLID64,XLXSBJDCLCB_CLID65,XLXSBJDCLCB_CLID66,XLXSBJDCLCB_CLID67,XLXSBJDCLCB_CLID68,XLXSBJDCLCB_CLID69,XLXSBJDCLCB_CLID70,");
                            SQL.Add("        XLXSBJDCLCB_CLID71,XLXSBJDCLCB_CLID72,XLXSBJDCLCB_CLID73,XLXSBJDCLCB_CLID74,XLXSBJDCLCB_CLID75,XLXSBJDCLCB_CLID76,XLXSBJDCLCB_CLID77,XLXSBJDCLCB_CLID78,XLXSBJDCLCB_CLID79,XLXSBJDCLCB_CLID80,");
                            // HSJGBBJ, WSJGBBJ, HSJGBJJ, WSJGBJJ, BZ and JGBBJGXSJ are copied as
                            // stored. A recalculation further down may still replace the price
                            // values.
                            SQL.Add("        XLXSBJDCLCB_HSJGBBJ,XLXSBJDCLCB_WSJGBBJ,XLXSBJDCLCB_HSJGBJJ,XLXSBJDCLCB_WSJGBJJ,XLXSBJDCLCB_BZ,XLXSBJDCLCB_JGBBJGXSJ,XLXSBJDCLCB_WHR,XLXSBJDCLCB_WHRID,XLXSBJDCLCB_WHSJ");
                            SQL.Add("   ) ");
                            SQL.Add("   select :pBJDID,XLXSBJDCLCB_XH,XLXSBJDCLCB_BJCP,XLXSBJDCLCB_JLDW,XLXSBJDCLCB_BJSL, ");
                            SQL.Add("        XLXSBJDCLCB_XLXHID,XLXSBJDCLCB_XLGGID,XLXSBJDCLCB_XLBZID,XLXSBJDCLCB_DYDJID,XLXSBJDCLCB_XLYSID,");
                            SQL.Add("        XLXSBJDCLCB_CLSL01,XLXSBJDCLCB_CLSL02,XLXSBJDCLCB_CLSL03,XLXSBJDCLCB_CLSL04,XLXSBJDCLCB_CLSL05,XLXSBJDCLCB_CLSL06,XLXSBJDCLCB_CLSL07,XLXSBJDCLCB_CLSL08,XLXSBJDCLCB_CLSL09,XLXSBJDCLCB_CLSL10,");
                            SQL.Add("        XLXSBJDCLCB_CLSL11,XLXSBJDCLCB_CLSL12,XLXSBJDCLCB_CLSL13,XLXSBJDCLCB_CLSL14,XLXSBJDCLCB_CLSL15,XLXSBJDCLCB_CLSL16,XLXSBJDCLCB_CLSL17,XLXSBJDCLCB_CLSL18,XLXSBJDCLCB_CLSL19,XLXSBJDCLCB_CLSL20,");
                            SQL.Add("        XLXSBJDCLCB_CLSL21,XLXSBJDCLCB_CLSL22,XLXSBJDCLCB_CLSL23,XLXSBJDCLCB_CLSL24,XLXSBJDCLCB_CLSL25,XLXSBJDCLCB_CLSL26,XLXSBJDCLCB_CLSL27,XLXSBJDCLCB_CLSL28,XLXSBJDCLCB_CLSL29,XLXSBJDCLCB_CLSL30,");
                            SQL.Add("        XLXSBJDCLCB_CLSL31,XLXSBJDCLCB_CLSL32,XLXSBJDCLCB_CLSL33,XLXSBJDCLCB_CLSL34,XLXSBJDCLCB_CLSL35,XLXSBJDCLCB_CLSL36,XLXSBJDCLCB_CLSL37,XLXSBJDCLCB_CLSL38,XLXSBJDCLCB_CLSL39,XLXSBJDCLCB_CLSL40,");
                            SQL.Add("        XLXSBJDCLCB_CLSL41,XLXSBJDCLCB_CLSL42,XLXSBJDCLCB_CLSL43,XLXSBJDCLCB_CLSL44,XLXSBJDCLCB_CLSL45,XLXSBJDCLCB_CLSL46,XLXSBJDCLCB_CLSL47,XLXSBJDCLCB_CLSL48,XLXSBJDCLCB_CLSL49,XLXSBJDCLCB_CLSL50,");
                            SQL.Add("        XLXSBJDCLCB_CLSL51,XLXSBJDCLCB_CLSL52,XLXSBJDCLCB_CLSL53,XLXSBJDCLCB_CLSL54,XLXSBJDCLCB_CLSL55,XLXSBJDCLCB_CLSL56,XLXSBJDCLCB_CLSL57,XLXSBJDCLCB_CLSL58,XLXSBJDCLCB_CLSL59,XLXSBJDCLCB_CLSL60,");
                            SQL.Add("        XLXSBJDCLCB_CLSL61,XLXSBJDCLCB_CLSL62,XLXSBJDCLCB_CLSL63,XLXSBJDCLCB_CLSL64,XLXSBJDCLCB_CLSL65,XLXSBJDCLCB_CLSL66,XLXSBJDCLCB_CLSL67,XLXSBJDCLCB_CLSL68,XLXSBJDCLCB_CLSL69,XLXSBJDCLCB_CLSL70,");
                            SQL.Add("        XLXSBJDCLCB_CLSL71,XLXSBJDCLCB_CLSL72,XLXSBJDCLCB_CLSL73,XLXSBJDCLCB_CLSL74,XLXSBJDCLCB_CLSL75,XLXSBJDCLCB_CLSL76,XLXSBJDCLCB_CLSL77,XLXSBJDCLCB_CLSL78,XLXSBJDCLCB_CLSL79,XLXSBJDCLCB_CLSL80,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ01,XLXSBJDCLCB_CLDJ02,XLXSBJDCLCB_CLDJ03,XLXSBJDCLCB_CLDJ04,XLXSBJDCLCB_CLDJ05,XLXSBJDCLCB_CLDJ06,XLXSBJDCLCB_CLDJ07,XLXSBJDCLCB_CLDJ08,XLXSBJDCLCB_CLDJ09,XLXSBJDCLCB_CLDJ10,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ11,XLXSBJDCLCB_CLDJ12,XLXSBJDCLCB_CLDJ13,XLXSBJDCLCB_CLDJ14,XLXSBJDCLCB_CLDJ15,XLXSBJDCLCB_CLDJ16,XLXSBJDCLCB_CLDJ17,XLXSBJDCLCB_CLDJ18,XLXSBJDCLCB_CLDJ19,XLXSBJDCLCB_CLDJ20,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ21,XLXSBJDCLCB_CLDJ22,XLXSBJDCLCB_CLDJ23,XLXSBJDCLCB_CLDJ24,XLXSBJDCLCB_CLDJ25,XLXSBJDCLCB_CLDJ26,XLXSBJDCLCB_CLDJ27,XLXSBJDCLCB_CLDJ28,XLXSBJDCLCB_CLDJ29,XLXSBJDCLCB_CLDJ30,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ31,XLXSBJDCLCB_CLDJ32,XLXSBJDCLCB_CLDJ33,XLXSBJDCLCB_CLDJ34,XLXSBJDCLCB_CLDJ35,XLXSBJDCLCB_CLDJ36,XLXSBJDCLCB_CLDJ37,XLXSBJDCLCB_CLDJ38,XLXSBJDCLCB_CLDJ39,XLXSBJDCLCB_CLDJ40,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ41,XLXSBJDCLCB_CLDJ42,XLXSBJDCLCB_CLDJ43,XLXSBJDCLCB_CLDJ44,XLXSBJDCLCB_CLDJ45,XLXSBJDCLCB_CLDJ46,XLXSBJDCLCB_CLDJ47,XLXSBJDCLCB_CLDJ48,XLXSBJDCLCB_CLDJ49,XLXSBJDCLCB_CLDJ50,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ51,XLXSBJDCLCB_CLDJ52,XLXSBJDCLCB_CLDJ53,XLXSBJDCLCB_CLDJ54,XLXSBJDCLCB_CLDJ55,XLXSBJDCLCB_CLDJ56,XLXSBJDCLCB_CLDJ57,XLXSBJDCLCB_CLDJ58,XLXSBJDCLCB_CLDJ59,XLXSBJDCLCB_CLDJ60,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ61,XLXSBJDCLCB_CLDJ62,XLXSBJDCLCB_CLDJ63,XLXSBJDCLCB_CLDJ64,XLXSBJDCLCB_CLDJ65,XLXSBJDCLCB_CLDJ66,XLXSBJDCLCB_CLDJ67,XLXSBJDCLCB_CLDJ68,XLXSBJDCLCB_CLDJ69,XLXSBJDCLCB_CLDJ70,");
                            SQL.Add("        XLXSBJDCLCB_CLDJ71,XLXSBJDCLCB_CLDJ72,XLXSBJDCLCB_CLDJ73,XLXSBJDCLCB_CLDJ74,XLXSBJDCLCB_CLDJ75,XLXSBJDCLCB_CLDJ76,XLXSBJDCLCB_CLDJ77,XLXSBJDCLCB_CLDJ78,XLXSBJDCLCB_CLDJ79,XLXSBJDCLCB_CLDJ80,");
                            SQL.Add("        XLXSBJDCLCB_CLID01,XLXSBJDCLCB_CLID02,XLXSBJDCLCB_CLID03,XLXSBJDCLCB_CLID04,XLXSBJDCLCB_CLID05,XLXSBJDCLCB_CLID06,XLXSBJDCLCB_CLID07,XLXSBJDCLCB_CLID08,XLXSBJDCLCB_CLID09,XLXSBJDCLCB_CLID10,");
                            SQL.Add("        XLXSBJDCLCB_CLID11,XLXSBJDCLCB_CLID12,XLXSBJDCLCB_CLID13,XLXSBJDCLCB_CLID14,XLXSBJDCLCB_CLID15,XLXSBJDCLCB_CLID16,XLXSBJDCLCB_CLID17,XLXSBJDCLCB_CLID18,XLXSBJDCLCB_CLID19,XLXSBJDCLCB_CLID20,");
                            SQL.Add("        XLXSBJDCLCB_CLID21,XLXSBJDCLCB_CLID22,XLXSBJDCLCB_CLID23,XLXSBJDCLCB_CLID24,XLXSBJDCLCB_CLID25,XLXSBJDCLCB_CLID26,XLXSBJDCLCB_CLID27,XLXSBJDCLCB_CLID28,XLXSBJDCLCB_CLID29,XLXSBJDCLCB_CLID30,");
                            SQL.Add("        XLXSBJDCLCB_CLID31,XLXSBJDCLCB_CLID32,XLXSBJDCLCB_CLID33,XLXSBJDCLCB_CLID34,XLXSBJDCLCB_CLID35,XLXSBJDCLCB_CLID36,XLXSBJDCLCB_CLID37,XLXSBJDCLCB_CLID38,XLXSBJDCLCB_CLID39,XLXSBJDCLCB_CLID40,");
                            SQL.Add("        XLXSBJDCLCB_CLID41,XLXSBJDCLCB_CLID42,XLXSBJDCLCB_CLID43,XLXSBJDCLCB_CLID44,XLXSBJDCLCB_CLID45,XLXSBJDCLCB_CLID46,XLXSBJDCLCB_CLID47,XLXSBJDCLCB_CLID48,XLXSBJDCLCB_CLID49,XLXSBJDCLCB_CLID50,");
                            SQL.Add("        XLXSBJDCLCB_CLID51,XLXSBJDCLCB_CLID52,XLXSBJDCLCB_CLID53,XLXSBJDCLCB_CLID54,XLXSBJDCLCB_CLID55,XLXSBJDCLCB_CLID56,XLXSBJDCLCB_CLID57,XLXSBJDCLCB_CLID58,XLXSBJDCLCB_CLID59,XLXSBJDCLCB_CLID60,");
                            SQL.Add("        XLXSBJDCLCB_CLID61,XLXSBJDCLCB_CLID62,XLXSBJDCLCB_CLID63,XLXSBJDCLCB_CLID64,XLXSBJDCLCB_CLID65,XLXSBJDCLCB_CLID66,XLXSBJDCLCB_CLID67,XLXSBJDCLCB_CLID68,XLXSBJDCLCB_CLID69,XLXSBJDCLCB_CLID70,");
                            SQL.Add("        XLXSBJDCLCB_CLID71,XLXSBJDCLCB_CLID72,XLXSBJDCLCB_CLID73,XLXSBJDCLCB_CLID74,XLXSBJDCLCB_CLID75,XLXSBJDCLCB_CLID76,XLXSBJDCLCB_CLID77,XLXSBJDCLCB_CLID78,XLXSBJDCLCB_CLID79,XLXSBJDCLCB_CLID80,");
                            // The three parameters fill WHR, WHRID and WHSJ in that order,
                            // matching this table's insert list. The detail insert lists WHRID
                            // before WHR, so the order has to be checked against each table's own
                            // column list.
                            SQL.Add("        XLXSBJDCLCB_HSJGBBJ,XLXSBJDCLCB_WSJGBBJ,XLXSBJDCLCB_HSJGBJJ,XLXSBJDCLCB_WSJGBJJ,XLXSBJDCLCB_BZ,XLXSBJDCLCB_JGBBJGXSJ,:pWHR,:pWHRID,:pWHSJ ");
                            SQL.Add("   from XLXSBJDCLCB");
                            SQL.Add("  where XLXSBJDCLCB_BJDID=:pOLDBJDID");
                            SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                            SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                            SQL.ParamByName("pWHRID").Value =  CurSession.UserId;
                            SQL.ParamByName("pWHR").Value = CurSession.UserName;
                            SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                            fDBERP.ExecSQL(SQL);

                            // Material usage ratios exist only for categories with TZYLBL set to
                            // "Y". Other categories have none to copy.
                            if (pBJFLXXInfo.XLXSBJFL_TZYLBL.Equals("Y"))
                            {
                                // BBID and the line's identifying columns are copied with all 80
                                // ratio slots. The insert and select lists have to stay slot for
                                // slot in the same order, like the cost breakdown.
                                SQL.Clear();
                                SQL.Add(" insert into BJDCLYLBL( ");
                                SQL.Add("        BJDCLYLBL_BJDID,BJDCLYLBL_XH,BJDCLYLBL_BBID,BJDCLYLBL_XLXHID,BJDCLYLBL_XLGGID, ");
                                SQL.Add("        BJDCLYLBL_XLBZID,BJDCLYLBL_DYDJID,BJDCLYLBL_XLYSID,BJDCLYLBL_YLBL01,");
                                SQL.Add("        BJDCLYLBL_YLBL02,BJDCLYLBL_YLBL03,BJDCLYLBL_YLBL04,BJDCLYLBL_YLBL05,BJDCLYLBL_YLBL06,BJDCLYLBL_YLBL07,BJDCLYLBL_YLBL08,BJDCLYLBL_YLBL09,BJDCLYLBL_YLBL10,BJDCLYLBL_YLBL11,");
                                SQL.Add("        BJDCLYLBL_YLBL12,BJDCLYLBL_YLBL13,BJDCLYLBL_YLBL14,BJDCLYLBL_YLBL15,BJDCLYLBL_YLBL16,BJDCLYLBL_YLBL17,BJDCLYLBL_YLBL18,BJDCLYLBL_YLBL19,BJDCLYLBL_YLBL20,BJDCLYLBL_YLBL21,");
                                SQL.Add("        BJDCLYLBL_YLBL22,BJDCLYLBL_YLBL23,BJDCLYLBL_YLBL24,BJDCLYLBL_YLBL25,BJDCLYLBL_YLBL26,BJDCLYLBL_YLBL27,BJDCLYLBL_YLBL28,BJDCLYLBL_YLBL29,BJDCLYLBL_YLBL30,BJDCLYLBL_YLBL31,");
                                SQL.Add("        BJDCLYLBL_YLBL32,BJDCLYLBL_YLBL33,BJDCLYLBL_YLBL34,BJDCLYLBL_YLBL35,BJDCLYLBL_YLBL36,BJDCLYLBL_YLBL37,BJDCLYLBL_YLBL38,BJDCLYLBL_YLBL39,BJDCLYLBL_YLBL40,BJDCLYLBL_YLBL41,");
                                SQL.Add("        BJDCLYLBL_YLBL42,BJDCLYLBL_YLBL43,BJDCLYLBL_YLBL44,BJDCLYLBL_YLBL45,BJDCLYLBL_YLBL46,BJDCLYLBL_YLBL47,BJDCLYLBL_YLBL48,BJDCLYLBL_YLBL49,BJDCLYLBL_YLBL50,BJDCLYLBL_YLBL51,");
                                SQL.Add("        BJDCLYLBL_YLBL52,BJDCLYLBL_YLBL53,BJDCLYLBL_YLBL54,BJDCLYLBL_YLBL55,BJDCLYLBL_YLBL56,BJDCLYLBL_YLBL57,BJDCLYLBL_YLBL58,BJDCLYLBL_YLBL59,BJDCLYLBL_YLBL60,BJDCLYLBL_YLBL61,");
                                SQL.Add("        BJDCLYLBL_YLBL62,BJDCLYLBL_YLBL63,BJDCLYLBL_YLBL64,BJDCLYLBL_YLBL65,BJDCLYLBL_YLBL66,BJDCLYLBL_YLBL67,BJDCLYLBL_YLBL68,BJDCLYLBL_YLBL69,BJDCLYLBL_YLBL70,BJDCLYLBL_YLBL71,");
                                SQL.Add("        BJDCLYLBL_YLBL72,BJDCLYLBL_YLBL73,BJDCLYLBL_YLBL74,BJDCLYLBL_YLBL75,BJDCLYLBL_YLBL76,BJDCLYLBL_YLBL77,BJDCLYLBL_YLBL78,BJDCLYLBL_YLBL79,BJDCLYLBL_YLBL80");
                                SQL.Add("   ) ");
                                SQL.Add("   select :pBJDID,BJDCLYLBL_XH,BJDCLYLBL_BBID,BJDCLYLBL_XLXHID,BJDCLYLBL_XLGGID, ");
                                SQL.Add("        BJDCLYLBL_XLBZID,BJDCLYLBL_DYDJID,BJDCLYLBL_XLYSID,BJDCLYLBL_YLBL01,");
                                SQL.Add("        BJDCLYLBL_YLBL02,BJDCLYLBL_YLBL03,BJDCLYLBL_YLBL04,BJDCLYLBL_YLBL05,BJDCLYLBL_YLBL06,BJDCLYLBL_YLBL07,BJDCLYLBL_YLBL08,BJDCLYLBL_YLBL09,BJDCLYLBL_YLBL10,BJDCLYLBL_YLBL11,");
                                SQL.Add("        BJDCLYLBL_YLBL12,BJDCLYLBL_YLBL13,BJDCLYLBL_YLBL14,BJDCLYLBL_YLBL15,BJDCLYLBL_YLBL16,BJDCLYLBL_YLBL17,BJDCLYLBL_YLBL18,BJDCLYLBL_YLBL19,BJDCLYLBL_YLBL20,BJDCLYLBL_YLBL21,");
                                SQL.Add("        BJDCLYLBL_YLBL22,BJDCLYLBL_YLBL23,BJDCLYLBL_YLBL24,BJDCLYLBL_YLBL25,BJDCLYLBL_YLBL26,BJDCLYLBL_YLBL27,BJDCLYLBL_YLBL28,BJDCLYLBL_YLBL29,BJDCLYLBL_YLBL30,BJDCLYLBL_YLBL31,");
                                SQL.Add("        BJDCLYLBL_YLBL32,BJDCLYLBL_YLBL33,BJDCLYLBL_YLBL34,BJDCLYLBL_YLBL35,BJDCLYLBL_YLBL36,BJDCLYLBL_YLBL37,BJDCLYLBL_YLBL38,BJDCLYLBL_YLBL39,BJDCLYLBL_YLBL40,BJDCLYLBL_YLBL41,");
                                SQL.Add("        BJDCLYLBL_YLBL42,BJDCLYLBL_YLBL43,BJDCLYLBL_YLBL44,BJDCLYLBL_YLBL45,BJDCLYLBL_YLBL46,BJDCLYLBL_YLBL47,BJDCLYLBL_YLBL48,BJDCLYLBL_YLBL49,BJDCLYLBL_YLBL50,BJDCLYLBL_YLBL51,");
                                SQL.Add("        BJDCLYLBL_YLBL52,BJDCLYLBL_YLBL53,BJDCLYLBL_YLBL54,BJDCLYLBL_YLBL55,BJDCLYLBL_YLBL56,BJDCLYLBL_YLBL57,BJDCLYLBL_YLBL58,BJDCLYLBL_YLBL59,BJDCLYLBL_YLBL60,BJDCLYLBL_YLBL61,");
                                SQL.Add("        BJDCLYLBL_YLBL62,BJDCLYLBL_YLBL63,BJDCLYLBL_YLBL64,BJDCLYLBL_YLBL65,BJDCLYLBL_YLBL66,BJDCLYLBL_YLBL67,BJDCLYLBL_YLBL68,BJDCLYLBL_YLBL69,BJDCLYLBL_YLBL70,BJDCLYLBL_YLBL71,");
                                SQL.Add("        BJDCLYLBL_YLBL72,BJDCLYLBL_YLBL73,BJDCLYLBL_YLBL74,BJDCLYLBL_YLBL75,BJDCLYLBL_YLBL76,BJDCLYLBL_YLBL77,BJDCLYLBL_YLBL78,BJDCLYLBL_YLBL79,BJDCLYLBL_YLBL80");
                                SQL.Add("   from BJDCLYLBL");
                                SQL.Add("  where BJDCLYLBL_BJDID=:pOLDBJDID");
                                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                                fDBERP.ExecSQL(SQL);
                            }

                            // The process nodes are copied with their latest-update flag. The next
                            // statement then clears that flag on the source quotation, so only the
                            // new copy keeps 'Y'.
                            SQL.Clear();
                            // The statement is one verbatim string with embedded line breaks and
                            // tabs. Only its layout is affected by them. ZXGXBZ is copied as
                            // stored, so rows flagged 'Y' on the source are also 'Y' on the copy.
                            SQL.Add("insert into XLXSBJDGYJD(XLXSBJDGYJD_BJDID,XLXSBJDGYJD_BJDXH,XLXSBJDGYJD_XLXHID,XLXSBJDGYJD_XLGGID,XLXSBJDGYJD_XLBZID,XLXSBJDGYJD_DYDJID,\r\n\t\t\t\t\t\t                                        XLXSBJDGYJD_CKXLXHID,XLXSBJDGYJD_CKXLGGID,XLXSBJDGYJD_CKXLBZID,XLXSBJDGYJD_CKDYDJID,XLXSBJDGYJD_ZXGXBZ,XLXSBJDGYJD_JDGS,\r\n\t\t\t\t\t\t                                        XLXSBJDGYJD_JDZ,XLXSBJDGYJD_BZ,XLXSBJDGYJD_WHR,XLXSBJDGYJD_WHRID,XLXSBJDGYJD_WHSJ)\r\n                                      select :pBJDID,XLXSBJDGYJD_BJDXH,XLXSBJDGYJD_XLXHID,XLXSBJDGYJD_XLGGID,XLXSBJDGYJD_XLBZID,XLXSBJDGYJD_DYDJID,\r\n\t\t\t\t\t\t                                                                XLXSBJDGYJD_CKXLXHID,XLXSBJDGYJD_CKXLGGID,XLXSBJDGYJD_CKXLBZID,XLXSBJDGYJD_CKDYDJID,XLXSBJDGYJD_ZXGXBZ,XLXSBJDGYJD_JDGS,\r\n\t\t\t\t\t\t                                                                XLXSBJDGYJD_JDZ,XLXSBJDGYJD_BZ,:pWHR,:pWHRID,:pWHSJ\r\n                                                                from XLXSBJDGYJD\r\n                                                                where XLXSBJDGYJD_BJDID=:pOLDBJDID    ");
                            SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                            SQL.ParamByName("pWHR").Value = CurSession.UserName;
                            SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                            SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                            // Parameters are bound by name, so setting pOLDBJDID last does not
                            // matter even though it appears last in the text.
                            SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                            fDBERP.ExecSQL(SQL);

                            SQL.Clear();
                            // This has to run after the insert above. Run before it, the copy
                            // would read 'N' from the source and neither quotation would keep the
                            // latest-update flag.
                            SQL.Add("update XLXSBJDGYJD set XLXSBJDGYJD_ZXGXBZ='N' where XLXSBJDGYJD_BJDID=:pOLDBJDID and XLXSBJDGYJD_ZXGXBZ='Y' ");
                            SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                            fDBERP.ExecSQL(SQL);

                            // bYZZChanged records whether any factor values were rebuilt. When it
                            // is true and prices were not recalculated, the factor-change
                            // recalculation runs below.
                            bool bYZZChanged = false;
                            // An empty or null configuration value leaves sFZCHYZZ empty and skips
                            // the selective branch. Any non-empty value enters it, but only "Y"
                            // also keeps the "sTJYSList_" group and copies the split and segment
                            // rows.
                            string sFZCHYZZ = "";
                            if (!string.IsNullOrEmpty(pXLXSBJPZXXInfo.AuxiliaryCategoryFlag))
                                sFZCHYZZ = pXLXSBJPZXXInfo.AuxiliaryCategoryFlag;
                            // With an auxiliary-category flag set and no straight copy, only the
                            // factor columns listed on the form are copied. Every other factor is
                            // then rebuilt by AddXLXSBJDYZZ0.
                            if (!sFZCHYZZ.Equals("") && !bIsCopy)
                            {
                                // Each entry in txtBJDYZ looks like "BJ<code>|...". Entries ending
                                // in "()" are skipped. After "BJ" is removed, the code must be
                                // letters, digits or underscores, because it is concatenated
                                // straight into a column name. For example, "BJ05|x" becomes
                                // column XLXSBJDYZZ0_YZZ05.
                                string[] sYZList = txtBJDYZ.Text.Trim().Split(',');
                                // The column list is assembled piece by piece. After the last
                                // listed factor a closing parenthesis follows, so with no usable
                                // entries only BJDID and XH are inserted and the helper call below
                                // fills the rest.
                                SQL.Clear();
                                SQL.Add("insert into XLXSBJDYZZ0(XLXSBJDYZZ0_BJDID,XLXSBJDYZZ0_XH");
                                for (int iYZ = 0; iYZ < sYZList.Length; iYZ++)
                                {
                                    if (!sYZList[iYZ].Trim().EndsWith("()"))
                                    {
                                        // An entry with nothing before '|', or only "BJ" there,
                                        // gives an empty code. That fails the pattern, so no
                                        // column is added for it in either list.
                                        string sYZZ = sYZList[iYZ].Split('|')[0].Replace("BJ", "");
                                        if (Regex.IsMatch(sYZZ, "^[A-Za-z0-9_]+$"))
                                            SQL.Add(string.Format(",XLXSBJDYZZ0_YZZ{0}", sYZZ));
                                    }
                                }
                                SQL.Add(" ) ");
                                // The select side starts with the bound new ID and the source's
                                // XH, which line up with BJDID and XH in the insert list.
                                SQL.Add("select :pBJDID,XLXSBJDYZZ0_XH");
                                // The select list has to be built with the same loop and the same
                                // filters as the insert list above, or the column counts and
                                // positions no longer match.
                                for (int iYZ = 0; iYZ < sYZList.Length; iYZ++)
                                {
                                    if (!sYZList[iYZ].Trim().EndsWith("()"))
                                    {
                                        string sYZZ = sYZList[iYZ].Split('|')[0].Replace("BJ", "");
                                        if (Regex.IsMatch(sYZZ, "^[A-Za-z0-9_]+$"))
                                            SQL.Add(string.Format(",XLXSBJDYZZ0_YZZ{0}", sYZZ));
                                    }
                                }
                                SQL.Add("  from XLXSBJDYZZ0");
                                SQL.Add(" where XLXSBJDYZZ0_BJDID=:pOLDBJDID");
                                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                                // Source rows are selected by source ID, so the new quotation gets
                                // one factor row per source line with only the listed columns
                                // filled.
                                fDBERP.ExecSQL(SQL);

                                // A fresh dictionary is filled by GetDicTJYZList for the selected
                                // category. Its entries decide which factor groups AddXLXSBJDYZZ0
                                // rebuilds.
                                Dictionary<string, string> dicTJYZ = new Dictionary<string, string>();
                                XLBJDUtils.GetDicTJYZList(fDBERP, SQL, CategoryCombo.SelectedValue.Trim(), ref dicTJYZ);
                                // With the flag "Y", the "sTJYSList_" group is removed so that
                                // AddXLXSBJDYZZ0 does not rebuild it. Those values stay as copied
                                // above.
                                if (sFZCHYZZ.Equals("Y"))
                                {
                                    if (dicTJYZ.ContainsKey("sTJYSList_"))
                                        dicTJYZ.Remove("sTJYSList_");
                                }
                                // The helper gets the new ID, the category, option BJU003, the
                                // dictionary, true, an empty string and 0. jjyzSQL is passed by
                                // reference, so text it leaves there appears in the error message
                                // if a later step throws.
                                XLBJDUtils.AddXLXSBJDYZZ0(fDBERP, txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), GetOption("BJU003"), dicTJYZ, true, "", 0d, ref jjyzSQL);
                                if (sFZCHYZZ.Equals("Y"))
                                {
                                    // Cable split and segment rows are copied only when a split
                                    // factor ID is present on the form.
                                    if (!txtPFYZID.Text.Trim().Equals(""))
                                    {
                                        // Split rows are copied per source line number with their
                                        // original values. Only BJDID and the maintainer columns
                                        // change.
                                        SQL.Clear();
                                        SQL.Add(" insert into XLXSBJDMXFD ");
                                        SQL.Add(" (XLXSBJDMXFD_BJDID,XLXSBJDMXFD_BJDXH,XLXSBJDMXFD_XLFDYQ,XLXSBJDMXFD_XLWJ,XLXSBJDMXFD_PJZJE,XLXSBJDMXFD_PJZPZ,XLXSBJDMXFD_WHR,XLXSBJDMXFD_WHRID,XLXSBJDMXFD_WHSJ,XLXSBJDMXFD_PJPPQK)");
                                        SQL.Add(" select :pBJDID,XLXSBJDMXFD_BJDXH,XLXSBJDMXFD_XLFDYQ,XLXSBJDMXFD_XLWJ,XLXSBJDMXFD_PJZJE,XLXSBJDMXFD_PJZPZ,:pWHR,:pWHRID,:pWHSJ,XLXSBJDMXFD_PJPPQK ");
                                        SQL.Add(" from XLXSBJDMXFD");
                                        SQL.Add(" where XLXSBJDMXFD_BJDID=:pOLDBJDID");
                                        SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                        SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                                        SQL.ParamByName("pWHR").Value = CurSession.UserName;
                                        SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                                        SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                        fDBERP.ExecSQL(SQL);

                                        SQL.Clear();
                                        // Segment rows are keyed by line number and ZPXH and
                                        // copied the same way. Each line keeps its full set of
                                        // segments.
                                        SQL.Add(" insert into XLXSBJDMXZP ");
                                        SQL.Add(" (XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH,XLXSBJDMXZP_ZPXH,XLXSBJDMXZP_DC,XLXSBJDMXZP_DS,XLXSBJDMXZP_PJCZ,XLXSBJDMXZP_PJWJ,XLXSBJDMXZP_PJNJ,");
                                        SQL.Add(" XLXSBJDMXZP_PJKD,XLXSBJDMXZP_PJJG,XLXSBJDMXZP_PJJE,XLXSBJDMXZP_PJPZ,XLXSBJDMXZP_PJZPZ,XLXSBJDMXZP_WHR,XLXSBJDMXZP_WHRID,XLXSBJDMXZP_WHSJ) ");
                                        SQL.Add(" select :pBJDID,XLXSBJDMXZP_BJDXH,XLXSBJDMXZP_ZPXH,XLXSBJDMXZP_DC,XLXSBJDMXZP_DS,XLXSBJDMXZP_PJCZ,XLXSBJDMXZP_PJWJ,XLXSBJDMXZP_PJNJ,");
                                        SQL.Add(" XLXSBJDMXZP_PJKD,XLXSBJDMXZP_PJJG,XLXSBJDMXZP_PJJE,XLXSBJDMXZP_PJPZ,XLXSBJDMXZP_PJZPZ,:pWHR,:pWHRID,:pWHSJ ");
                                        SQL.Add(" from XLXSBJDMXZP");
                                        SQL.Add(" where XLXSBJDMXZP_BJDID=:pOLDBJDID");
                                        SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                        SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                                        SQL.ParamByName("pWHR").Value = CurSession.UserName;
                                        SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                                        SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                        fDBERP.ExecSQL(SQL);
                                    }
                                }
                                // The flag is set whichever non-empty value sFZCHYZZ has. Without
                                // a price recalculation this branch therefore always leads to the
                                // factor-change recalculation.
                                bYZZChanged = true;
                            }
                            else if (!CategoryCombo.SelectedValue.Trim().Equals(pDataSet.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim()))
                            {
                                // This is reached only when sFZCHYZZ is empty and the category
                                // differs from the source's. bIsCopy is always false here because
                                // it requires the same category. The listed columns are copied,
                                // then the rest are rebuilt for the new category.
                                string[] sYZList = txtBJDYZ.Text.Trim().Split(',');
                                SQL.Clear();
                                SQL.Add("insert into XLXSBJDYZZ0(XLXSBJDYZZ0_BJDID,XLXSBJDYZZ0_XH");
                                for (int iYZ = 0; iYZ < sYZList.Length; iYZ++)
                                {
                                    if (!sYZList[iYZ].Trim().EndsWith("()"))
                                    {
                                        string sYZZ = sYZList[iYZ].Split('|')[0].Replace("BJ", "");
                                        if (Regex.IsMatch(sYZZ, "^[A-Za-z0-9_]+$"))
                                            SQL.Add(string.Format(",XLXSBJDYZZ0_YZZ{0}", sYZZ));
                                    }
                                }
                                SQL.Add(" ) ");
                                SQL.Add("select :pBJDID,XLXSBJDYZZ0_XH");
                                for (int iYZ = 0; iYZ < sYZList.Length; iYZ++)
                                {
                                    if (!sYZList[iYZ].Trim().EndsWith("()"))
                                    {
                                        string sYZZ = sYZList[iYZ].Split('|')[0].Replace("BJ", "");
                                        if (Regex.IsMatch(sYZZ, "^[A-Za-z0-9_]+$"))
                                            SQL.Add(string.Format(",XLXSBJDYZZ0_YZZ{0}", sYZZ));
                                    }
                                }
                                SQL.Add("  from XLXSBJDYZZ0");
                                SQL.Add(" where XLXSBJDYZZ0_BJDID=:pOLDBJDID");
                                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                                fDBERP.ExecSQL(SQL);

                                Dictionary<string, string> dicTJYZ = new Dictionary<string, string>();
                                // Unlike the branch above, the dictionary is built from both the
                                // new and the source category. The rebuild can then account for
                                // the category change.
                                GetDicTJYZList_NewYZ(CategoryCombo.SelectedValue.Trim(), pDataSet.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim(), ref dicTJYZ);
                                XLBJDUtils.AddXLXSBJDYZZ0(fDBERP, txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), GetOption("BJU003"), dicTJYZ, true, "", 0d, ref jjyzSQL);
                                // Here split and segment rows depend only on the split factor ID
                                // on the form. No configuration flag is involved.
                                if (!txtPFYZID.Text.Trim().Equals(""))
                                {
                                    SQL.Clear();
                                    SQL.Add(" insert into XLXSBJDMXFD ");
                                    SQL.Add(" (XLXSBJDMXFD_BJDID,XLXSBJDMXFD_BJDXH,XLXSBJDMXFD_XLFDYQ,XLXSBJDMXFD_XLWJ,XLXSBJDMXFD_PJZJE,XLXSBJDMXFD_PJZPZ,XLXSBJDMXFD_WHR,XLXSBJDMXFD_WHRID,XLXSBJDMXFD_WHSJ,XLXSBJDMXFD_PJPPQK)");
                                    SQL.Add(" select :pBJDID,XLXSBJDMXFD_BJDXH,XLXSBJDMXFD_XLFDYQ,XLXSBJDMXFD_XLWJ,XLXSBJDMXFD_PJZJE,XLXSBJDMXFD_PJZPZ,:pWHR,:pWHRID,:pWHSJ,XLXSBJDMXFD_PJPPQK ");
                                    SQL.Add(" from XLXSBJDMXFD");
                                    SQL.Add(" where XLXSBJDMXFD_BJDID=:pOLDBJDID");
                                    SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                    SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                                    SQL.ParamByName("pWHR").Value = CurSession.UserName;
                                    SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                                    SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                    fDBERP.ExecSQL(SQL);

                                    SQL.Clear();
                                    SQL.Add(" insert into XLXSBJDMXZP ");
                                    SQL.Add(" (XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH,XLXSBJDMXZP_ZPXH,XLXSBJDMXZP_DC,XLXSBJDMXZP_DS,XLXSBJDMXZP_PJCZ,XLXSBJDMXZP_PJWJ,XLXSBJDMXZP_PJNJ,");
                                    SQL.Add(" XLXSBJDMXZP_PJKD,XLXSBJDMXZP_PJJG,XLXSBJDMXZP_PJJE,XLXSBJDMXZP_PJPZ,XLXSBJDMXZP_PJZPZ,XLXSBJDMXZP_WHR,XLXSBJDMXZP_WHRID,XLXSBJDMXZP_WHSJ) ");
                                    SQL.Add(" select :pBJDID,XLXSBJDMXZP_BJDXH,XLXSBJDMXZP_ZPXH,XLXSBJDMXZP_DC,XLXSBJDMXZP_DS,XLXSBJDMXZP_PJCZ,XLXSBJDMXZP_PJWJ,XLXSBJDMXZP_PJNJ,");
                                    SQL.Add(" XLXSBJDMXZP_PJKD,XLXSBJDMXZP_PJJG,XLXSBJDMXZP_PJJE,XLXSBJDMXZP_PJPZ,XLXSBJDMXZP_PJZPZ,:pWHR,:pWHRID,:pWHSJ ");
                                    SQL.Add(" from XLXSBJDMXZP");
                                    SQL.Add(" where XLXSBJDMXZP_BJDID=:pOLDBJDID");
                                    SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                    SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                                    SQL.ParamByName("pWHR").Value = CurSession.UserName;
                                    SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                                    SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                    fDBERP.ExecSQL(SQL);
                                }
                                bYZZChanged = true;
                            }
                            else
                            {
                                SQL.Clear();
                                // With the same category, all twenty YZZ0 columns are copied
                                // unchanged and nothing is rebuilt. bYZZChanged stays false unless
                                // a usage unit, payment term or bill type change below sets it.
                                SQL.Add("insert into XLXSBJDYZZ0(XLXSBJDYZZ0_BJDID,XLXSBJDYZZ0_XH,XLXSBJDYZZ0_YZZ01,XLXSBJDYZZ0_YZZ02,XLXSBJDYZZ0_YZZ03,XLXSBJDYZZ0_YZZ04,");
                                SQL.Add("                        XLXSBJDYZZ0_YZZ05,XLXSBJDYZZ0_YZZ06,XLXSBJDYZZ0_YZZ07,XLXSBJDYZZ0_YZZ08,XLXSBJDYZZ0_YZZ09,XLXSBJDYZZ0_YZZ10, ");
                                SQL.Add("                        XLXSBJDYZZ0_YZZ11,XLXSBJDYZZ0_YZZ12,XLXSBJDYZZ0_YZZ13,XLXSBJDYZZ0_YZZ14,");
                                SQL.Add("                        XLXSBJDYZZ0_YZZ15,XLXSBJDYZZ0_YZZ16,XLXSBJDYZZ0_YZZ17,XLXSBJDYZZ0_YZZ18,XLXSBJDYZZ0_YZZ19,XLXSBJDYZZ0_YZZ20) ");
                                SQL.Add("select :pBJDID,XLXSBJDYZZ0_XH,XLXSBJDYZZ0_YZZ01,XLXSBJDYZZ0_YZZ02,XLXSBJDYZZ0_YZZ03,XLXSBJDYZZ0_YZZ04,");
                                SQL.Add("       XLXSBJDYZZ0_YZZ05,XLXSBJDYZZ0_YZZ06,XLXSBJDYZZ0_YZZ07,XLXSBJDYZZ0_YZZ08,XLXSBJDYZZ0_YZZ09,XLXSBJDYZZ0_YZZ10, ");
                                SQL.Add("       XLXSBJDYZZ0_YZZ11,XLXSBJDYZZ0_YZZ12,XLXSBJDYZZ0_YZZ13,XLXSBJDYZZ0_YZZ14,");
                                SQL.Add("       XLXSBJDYZZ0_YZZ15,XLXSBJDYZZ0_YZZ16,XLXSBJDYZZ0_YZZ17,XLXSBJDYZZ0_YZZ18,XLXSBJDYZZ0_YZZ19,XLXSBJDYZZ0_YZZ20 ");
                                SQL.Add("  from XLXSBJDYZZ0");
                                SQL.Add(" where XLXSBJDYZZ0_BJDID=:pOLDBJDID");
                                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                                fDBERP.ExecSQL(SQL);

                                SQL.Clear();
                                // In this branch split rows are copied unconditionally, even when
                                // no split factor ID is shown on the form. If the source has none,
                                // the insert selects nothing.
                                SQL.Add(" insert into XLXSBJDMXFD ");
                                SQL.Add(" (XLXSBJDMXFD_BJDID,XLXSBJDMXFD_BJDXH,XLXSBJDMXFD_XLFDYQ,XLXSBJDMXFD_XLWJ,XLXSBJDMXFD_PJZJE,XLXSBJDMXFD_PJZPZ,XLXSBJDMXFD_WHR,XLXSBJDMXFD_WHRID,XLXSBJDMXFD_WHSJ,XLXSBJDMXFD_PJPPQK )");
                                SQL.Add(" select :pBJDID,XLXSBJDMXFD_BJDXH,XLXSBJDMXFD_XLFDYQ,XLXSBJDMXFD_XLWJ,XLXSBJDMXFD_PJZJE,XLXSBJDMXFD_PJZPZ,:pWHR,:pWHRID,:pWHSJ,XLXSBJDMXFD_PJPPQK ");
                                SQL.Add(" from XLXSBJDMXFD");
                                SQL.Add(" where XLXSBJDMXFD_BJDID=:pOLDBJDID");
                                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                                SQL.ParamByName("pWHR").Value = CurSession.UserName;
                                SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                                SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                fDBERP.ExecSQL(SQL);

                                SQL.Clear();
                                // Segment rows are copied unconditionally as well, which keeps
                                // them in step with the split rows copied just above.
                                SQL.Add(" insert into XLXSBJDMXZP ");
                                SQL.Add(" (XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH,XLXSBJDMXZP_ZPXH,XLXSBJDMXZP_DC,XLXSBJDMXZP_DS,XLXSBJDMXZP_PJCZ,XLXSBJDMXZP_PJWJ,XLXSBJDMXZP_PJNJ,");
                                SQL.Add(" XLXSBJDMXZP_PJKD,XLXSBJDMXZP_PJJG,XLXSBJDMXZP_PJJE,XLXSBJDMXZP_PJPZ,XLXSBJDMXZP_PJZPZ,XLXSBJDMXZP_WHR,XLXSBJDMXZP_WHRID,XLXSBJDMXZP_WHSJ) ");
                                SQL.Add(" select :pBJDID,XLXSBJDMXZP_BJDXH,XLXSBJDMXZP_ZPXH,XLXSBJDMXZP_DC,XLXSBJDMXZP_DS,XLXSBJDMXZP_PJCZ,XLXSBJDMXZP_PJWJ,XLXSBJDMXZP_PJNJ,");
                                SQL.Add(" XLXSBJDMXZP_PJKD,XLXSBJDMXZP_PJJG,XLXSBJDMXZP_PJJE,XLXSBJDMXZP_PJPZ,XLXSBJDMXZP_PJZPZ,:pWHR,:pWHRID,:pWHSJ ");
                                SQL.Add(" from XLXSBJDMXZP");
                                SQL.Add(" where XLXSBJDMXZP_BJDID=:pOLDBJDID");
                                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value;
                                SQL.ParamByName("pWHR").Value = CurSession.UserName;
                                SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                                SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                fDBERP.ExecSQL(SQL);
                            }

                            // Except for a straight copy, a change of usage unit (",B,"), payment
                            // term (",8,") or bill type (",1,") from the source rebuilds the
                            // matching factor. That happens only when txtTJYSList lists the
                            // factor. The list is checked with surrounding commas so that, for
                            // example, ",1," does not match inside ",10,".
                            if (!bIsCopy)
                            {
                                // The list has to carry commas at both ends for its first and last
                                // codes to match. For example, ",1,8,B," matches all three checks,
                                // while "1,8,B" matches only ",8,".
                                if (txtTJYSList.Text.Trim().Contains(",B,"))
                                {
                                    // The comparison is with the trimmed source value. Leaving the
                                    // usage unit as it was on the source skips the rebuild, even
                                    // when the factor is listed.
                                    if (!cbxSYDWID.SelectedValue.Trim().Equals(pDataSet.Tables[0].Rows[0]["XLXSBJD_SYDWID"].ToString().Trim()))
                                    {
                                        // The helper receives the new usage unit, the category and
                                        // the new ID. The payment-term and bill-type calls below
                                        // follow the same pattern with their own selected values.
                                        XLBJD_ZDTJYSInfo.updBJDYZZB(fDBERP, SQL, cbxSYDWID.SelectedValue.Trim(), CategoryCombo.SelectedValue.Trim(), txtBJDID.Text.Trim());
                                        bYZZChanged = true;
                                    }
                                }
                                if (txtTJYSList.Text.Trim().Contains(",8,"))
                                {
                                    if (!cbxFKQXNR.SelectedValue.Trim().Equals(pDataSet.Tables[0].Rows[0]["XLXSBJD_FKQXNR"].ToString().Trim()))
                                    {
                                        // This runs only when both the payment term changed from
                                        // the source and ",8," is listed. Either condition alone
                                        // leaves the copied payment-term factor as it is.
                                        XLBJD_ZDTJYSInfo.updBJDYZZ8(fDBERP, SQL, cbxFKQXNR.SelectedValue.Trim(), CategoryCombo.SelectedValue.Trim(), txtBJDID.Text.Trim());
                                        bYZZChanged = true;
                                    }
                                }
                                if (txtTJYSList.Text.Trim().Contains(",1,"))
                                {
                                    if (!cbxPJLX.SelectedValue.Trim().Equals(pDataSet.Tables[0].Rows[0]["XLXSBJD_PJLX"].ToString().Trim()))
                                    {
                                        // The bill-type factor is handled last. All three rebuilds
                                        // can run in one save, and each of them sets bYZZChanged.
                                        XLBJD_ZDTJYSInfo.updBJDYZZ1(fDBERP, SQL, cbxPJLX.SelectedValue.Trim(), CategoryCombo.SelectedValue.Trim(), txtBJDID.Text.Trim());
                                        bYZZChanged = true;
                                    }
                                }
                            }

                            // Prices are recalculated from scratch in three cases: the price table
                            // is one recognised by IsJGEJGB, the table differs from the source, or
                            // the user asked to refresh old table prices. A straight copy never
                            // recalculates.
                            bool bHQChanged = false;
                            // sTJGBFZBL stays empty unless the third case applies and the current
                            // user is the source's applicant. It controls both what the
                            // recalculation receives and whether lines are marked 'C' afterwards.
                            string sTJGBFZBL = "";
                            if (!bIsCopy)
                            {
                                // IsJGEJGB is checked first, so such tables always trigger a
                                // recalculation, even when the table is unchanged from the source.
                                if (XLBJDUtils.IsJGEJGB(cbxJGBID.SelectedValue.Trim()))
                                {
                                    bHQChanged = true;
                                }
                                else if (!cbxJGBID.SelectedValue.Trim().Equals(pDataSet.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim()))
                                {
                                    // This compares with the source's trimmed JGBID. Any change of
                                    // price table recalculates the prices, and the refresh flag is
                                    // then not consulted.
                                    bHQChanged = true;
                                }
                                else if (txtRefOldJGBBJ.Value.Trim().Equals("Y"))
                                {
                                    // The refresh request is honoured only when the table is
                                    // unchanged and not recognised by IsJGEJGB. For example, with
                                    // table T on both quotations and txtRefOldJGBBJ "Y", prices
                                    // are recalculated.
                                    bHQChanged = true;
                                    // The split ratio is passed on only when the current user is
                                    // the source's applicant. Otherwise sTJGBFZBL stays empty and
                                    // no lines are marked 'C' below.
                                    if (pDataSet.Tables[0].Rows[0]["XLXSBJD_SQRGH"].ToString().Trim().Equals(CurSession.UserId))
                                        sTJGBFZBL = pXLXSBJPZXXInfo.SubmitGroupSplitRatio;
                                }
                            }

                            if (bHQChanged)
                            {
                                // The call gets the new ID, 1, options BJU002, BJU003 and BJU018,
                                // the current user, CalcAction.Copy and the split ratio. jjyzSQL
                                // is passed by reference and so may be shown if the save fails.
                                XLBJDCalcUtils.CalcAfterBJDHQChange(fDBERP, SQL, txtBJDID.Text.Trim(), 1, GetOption("BJU002"), GetOption("BJU003"), GetOption("BJU018"),
                                    CurSession.UserId, CurSession.UserName, CalcAction.Copy, sTJGBFZBL, ref jjyzSQL);
                                // This runs after the recalculation. Lines are marked with
                                // table-price adjustment 'C' if they had adjustment 'Y' (digit "1"
                                // in the ratio) or the WGCPBZ flag (digit "2"). The "1<>1" start
                                // keeps the SQL valid when neither digit is present, and then no
                                // line matches.
                                if (!sTJGBFZBL.Equals(""))
                                {
                                    // For example, ratio "12" produces "and (1<>1 or JGBBJTZ='Y'
                                    // or WGCPBZ='Y')", and ratio "3" produces "and (1<>1 )", which
                                    // matches nothing. isnull turns nulls into a space, so lines
                                    // without a flag never match.
                                    SQL.Clear();
                                    SQL.Add(" update XLXSBJDMX set XLXSBJDMX_JGBBJTZ = 'C' where XLXSBJDMX_BJDID = :pBJDID ");
                                    SQL.Add(" and (1<>1 ");
                                    if (sTJGBFZBL.Contains("1"))
                                        SQL.Add(" or isnull(XLXSBJDMX_JGBBJTZ,' ') = 'Y' ");
                                    if (sTJGBFZBL.Contains("2"))
                                        SQL.Add(" or isnull(XLXSBJDMX_WGCPBZ,' ') =  'Y' ");
                                    SQL.Add(" ) ");
                                    SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                    fDBERP.ExecSQL(SQL);
                                }
                                // The message uses the category's own names for the table price
                                // and the quoted price. "表价" and "报价" are used when those names
                                // are empty.
                                ShowMessage(string.Format("复制完成，并已重新完成{0}、{1}报价计算！",
                                    pBJFLXXInfo.XLXSBJFL_JGBBJBM.Equals("") ? "表价" : pBJFLXXInfo.XLXSBJFL_JGBBJBM,
                                    pBJFLXXInfo.XLXSBJFL_BJBM.Equals("") ? "报价" : pBJFLXXInfo.XLXSBJFL_BJBM) + "\r\n");
                            }
                            else
                            {
                                // Without a price recalculation, the new quotation's price sources
                                // are aligned with the source. Matching material or item rows get
                                // the source prices and rows missing from the new quotation are
                                // added. Rows that exist only in the new quotation are left as
                                // they are.
                                if (!bIsCopy)
                                {
                                    // MERGE matches rows of the new quotation to the source's by
                                    // material ID. A matched row takes all price columns from the
                                    // source, and a missing row is inserted with them.
                                    SQL.Clear();
                                    SQL.Add(" MERGE INTO XLXSBJDCLHQ tag ");
                                    SQL.Add(" using ");
                                    SQL.Add(" ( ");
                                    SQL.Add(" select XLXSBJDCLHQ_BJDID,XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_HSJGF,XLXSBJDCLHQ_WSJGF,XLXSBJDCLHQ_WSJG,XLXSBJDCLHQ_JGYBJCLID1,XLXSBJDCLHQ_HSJG1,XLXSBJDCLHQ_WSJG1,XLXSBJDCLHQ_JGBL1 ");
                                    SQL.Add(" from XLXSBJDCLHQ ");
                                    SQL.Add(" where XLXSBJDCLHQ_BJDID = :pOLDBJDID ");
                                    SQL.Add(" ) sor ");
                                    SQL.Add(" on (tag.XLXSBJDCLHQ_BJCLID = sor.XLXSBJDCLHQ_BJCLID ");
                                    // The ON clause repeats the source filter and limits the
                                    // target to the new ID. Rows of other quotations can never
                                    // match and are not changed.
                                    SQL.Add("   AND sor.XLXSBJDCLHQ_BJDID = :pOLDBJDID ");
                                    SQL.Add("   AND tag.XLXSBJDCLHQ_BJDID = :pBJDID ) ");
                                    SQL.Add(" when matched then update set tag.XLXSBJDCLHQ_HSJG = sor.XLXSBJDCLHQ_HSJG,tag.XLXSBJDCLHQ_HSJGF = sor.XLXSBJDCLHQ_HSJGF,");
                                    SQL.Add("                              tag.XLXSBJDCLHQ_WSJGF = sor.XLXSBJDCLHQ_WSJGF,tag.XLXSBJDCLHQ_WSJG = sor.XLXSBJDCLHQ_WSJG, ");
                                    SQL.Add("                              tag.XLXSBJDCLHQ_JGYBJCLID1 = sor.XLXSBJDCLHQ_JGYBJCLID1,tag.XLXSBJDCLHQ_HSJG1 = sor.XLXSBJDCLHQ_HSJG1, ");
                                    SQL.Add("                              tag.XLXSBJDCLHQ_WSJG1 = sor.XLXSBJDCLHQ_WSJG1,tag.XLXSBJDCLHQ_JGBL1 = sor.XLXSBJDCLHQ_JGBL1, ");
                                    SQL.Add("                              tag.XLXSBJDCLHQ_WHRID = :pWHRID,tag.XLXSBJDCLHQ_WHR = :pWHR, tag.XLXSBJDCLHQ_WHSJ = :pWHSJ ");
                                    SQL.Add(" when not matched then insert (XLXSBJDCLHQ_BJDID,XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_HSJGF,XLXSBJDCLHQ_WSJGF,XLXSBJDCLHQ_WSJG,");
                                    SQL.Add("       XLXSBJDCLHQ_JGYBJCLID1,XLXSBJDCLHQ_HSJG1,XLXSBJDCLHQ_WSJG1,XLXSBJDCLHQ_JGBL1,XLXSBJDCLHQ_WHRID,XLXSBJDCLHQ_WHR,XLXSBJDCLHQ_WHSJ) ");
                                    SQL.Add("     values(:pBJDID,sor.XLXSBJDCLHQ_BJCLID,sor.XLXSBJDCLHQ_HSJG,sor.XLXSBJDCLHQ_HSJGF,sor.XLXSBJDCLHQ_WSJGF,sor.XLXSBJDCLHQ_WSJG, ");
                                    SQL.Add("       sor.XLXSBJDCLHQ_JGYBJCLID1,sor.XLXSBJDCLHQ_HSJG1,sor.XLXSBJDCLHQ_WSJG1,sor.XLXSBJDCLHQ_JGBL1,:pWHRID,:pWHR,:pWHSJ )");
                                    SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                    // The source ID is trimmed here, unlike in the plain inserts
                                    // above, which bind the hidden value as it stands.
                                    SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value.Trim();
                                    SQL.ParamByName("pWHR").Value = CurSession.UserName;
                                    SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                                    SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                    fDBERP.ExecSQL(SQL);

                                    SQL.Clear();
                                    // Item price sources are merged by WLID in the same way.
                                    // Material and item prices therefore end up aligned with the
                                    // source together.
                                    SQL.Add(" MERGE INTO XLXSBJDWLHQ tag ");
                                    SQL.Add(" using ");
                                    SQL.Add(" ( ");
                                    SQL.Add(" select XLXSBJDWLHQ_BJDID,XLXSBJDWLHQ_WLID,XLXSBJDWLHQ_HSJG,XLXSBJDWLHQ_HSJGF,XLXSBJDWLHQ_WSJGF,XLXSBJDWLHQ_WSJG,XLXSBJDWLHQ_JGYBJCLID1,XLXSBJDWLHQ_HSJG1,XLXSBJDWLHQ_WSJG1,XLXSBJDWLHQ_JGBL1 ");
                                    SQL.Add(" from XLXSBJDWLHQ ");
                                    SQL.Add(" where XLXSBJDWLHQ_BJDID = :pOLDBJDID ");
                                    SQL.Add(" ) sor ");
                                    SQL.Add(" on (tag.XLXSBJDWLHQ_WLID = sor.XLXSBJDWLHQ_WLID ");
                                    SQL.Add("   AND sor.XLXSBJDWLHQ_BJDID = :pOLDBJDID ");
                                    SQL.Add("   AND tag.XLXSBJDWLHQ_BJDID = :pBJDID ) ");
                                    SQL.Add(" when matched then update set tag.XLXSBJDWLHQ_HSJG = sor.XLXSBJDWLHQ_HSJG,tag.XLXSBJDWLHQ_HSJGF = sor.XLXSBJDWLHQ_HSJGF,");
                                    SQL.Add("                              tag.XLXSBJDWLHQ_WSJGF = sor.XLXSBJDWLHQ_WSJGF,tag.XLXSBJDWLHQ_WSJG = sor.XLXSBJDWLHQ_WSJG, ");
                                    SQL.Add("                              tag.XLXSBJDWLHQ_JGYBJCLID1 = sor.XLXSBJDWLHQ_JGYBJCLID1,tag.XLXSBJDWLHQ_HSJG1 = sor.XLXSBJDWLHQ_HSJG1, ");
                                    SQL.Add("                              tag.XLXSBJDWLHQ_WSJG1 = sor.XLXSBJDWLHQ_WSJG1,tag.XLXSBJDWLHQ_JGBL1 = sor.XLXSBJDWLHQ_JGBL1, ");
                                    SQL.Add("                              tag.XLXSBJDWLHQ_WHRID = :pWHRID,tag.XLXSBJDWLHQ_WHR = :pWHR, tag.XLXSBJDWLHQ_WHSJ = :pWHSJ ");
                                    SQL.Add(" when not matched then insert (XLXSBJDWLHQ_BJDID,XLXSBJDWLHQ_WLID,XLXSBJDWLHQ_HSJG,XLXSBJDWLHQ_HSJGF,XLXSBJDWLHQ_WSJGF,XLXSBJDWLHQ_WSJG, ");
                                    SQL.Add("       XLXSBJDWLHQ_JGYBJCLID1,XLXSBJDWLHQ_HSJG1,XLXSBJDWLHQ_WSJG1,XLXSBJDWLHQ_JGBL1,XLXSBJDWLHQ_WHRID,XLXSBJDWLHQ_WHR,XLXSBJDWLHQ_WHSJ)");
                                    SQL.Add("     values(:pBJDID,sor.XLXSBJDWLHQ_WLID,sor.XLXSBJDWLHQ_HSJG,sor.XLXSBJDWLHQ_HSJGF,sor.XLXSBJDWLHQ_WSJGF,sor.XLXSBJDWLHQ_WSJG, ");
                                    SQL.Add("           sor.XLXSBJDWLHQ_JGYBJCLID1,sor.XLXSBJDWLHQ_HSJG1,sor.XLXSBJDWLHQ_WSJG1,sor.XLXSBJDWLHQ_JGBL1,:pWHRID,:pWHR,:pWHSJ )");
                                    SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                                    SQL.ParamByName("pOLDBJDID").Value = txtOLDBJDID2.Value.Trim();
                                    SQL.ParamByName("pWHR").Value = CurSession.UserName;
                                    SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                                    SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                    fDBERP.ExecSQL(SQL);
                                }
                                // A factor change needs its own recalculation. Without one, only
                                // the header totals and fees are refreshed from the category
                                // settings.
                                if (bYZZChanged)
                                {
                                    // The factor recalculation gets the new ID, 1, an empty
                                    // string, three false flags, another empty string and
                                    // DateTime.MinValue. It also gets options BJU002 and BJU003,
                                    // the user, and jjyzSQL by reference.
                                    XLBJDCalcUtils.CalcAfterBJDYZZChange(fDBERP, SQL, txtBJDID.Text.Trim(), 1, "", false, false, false, "", System.DateTime.MinValue,
                                        GetOption("BJU002"), GetOption("BJU003"), CurSession.UserId, CurSession.UserName, ref jjyzSQL);
                                    // This message names only the quoted price, not the table
                                    // price, because table prices were not recalculated in this
                                    // branch.
                                    ShowMessage(string.Format("复制完成，并已重新完成{0}计算！",
                                        pBJFLXXInfo.XLXSBJFL_BJBM.Equals("") ? "报价" : pBJFLXXInfo.XLXSBJFL_BJBM) + "\r\n");
                                }
                                else
                                {
                                    // With no factor or price change, only the header is
                                    // refreshed. The call receives the category's BJJCLLX,
                                    // LJJCLLX, ZDXJJCLLX, JYF, YFWLID and BJHYF values and two
                                    // empty strings.
                                    XLBJDUtils.UpdateXLXSBJD(fDBERP, SQL, txtBJDID.Text.Trim(), pBJFLXXInfo.XLXSBJFL_BJJCLLX, pBJFLXXInfo.XLXSBJFL_LJJCLLX, pBJFLXXInfo.XLXSBJFL_ZDXJJCLLX,
                                        pBJFLXXInfo.XLXSBJFL_JYF, "", "", pBJFLXXInfo.XLXSBJFL_YFWLID, pBJFLXXInfo.XLXSBJFL_BJHYF);
                                }
                            }
                        }
                    }
                }

                // The && operator binds tighter than ||. This block therefore runs for every
                // non-copy save, and for a copy with CanCopyMX "N". In both cases the detail is
                // not copied from a source.
                if (!ctrlState.Value.Equals("C") || ctrlState.Value.Equals("C") && CanCopyMX.Value.Equals("N"))
                {
                    // This is the page's own UpdateXLXSBJD, called with the category settings and
                    // true. It is a different method from the XLBJDUtils.UpdateXLXSBJD call in the
                    // copy branch.
                    UpdateXLXSBJD(fDBERP, SQL, pBJFLXXInfo, true);
                    // Cost and factor rows are written with the control State, the price table,
                    // the quotation date, option BJU003 and the tax-included flag, all for the
                    // quotation just saved.
                    InsertCLCBandJJYZ(fDBERP, SQL, State, txtBJDID.Text.Trim(), cbxJGBID.SelectedValue.Trim(), datQuotationDate.Text.Trim(), CurSession.UserId, CurSession.UserName,
                        GetOption("BJU003"), TaxInclusiveCheck.Checked);
                    // Categories without XSZDXJ get the minimum-price formula updated. The others
                    // get the alternative header calculation.
                    if (!pBJFLXXInfo.XSZDXJ())
                    {
                        // The minimum-price formula update gets the category, option BJU002, an
                        // empty string and 0.
                        XLBJDUtils.UpdateZDXJGS(fDBERP, SQL, txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), GetOption("BJU002"), "", 0);
                    }
                    else
                    {
                        // The XSZDXJ categories get only this header calculation and skip the
                        // minimum-price formula update.
                        XLBJDUtils.UpdateXLXSBJDJCXJ4(fDBERP, SQL, txtBJDID.Text.Trim());
                    }
                }
                // From here on the just-saved quotation counts as the "old" one. A later save will
                // compare against it and copy from it instead of from the original source.
                txtOLDBJDID2.Value = txtBJDID.Text.Trim();
                // txtOldJGBID moves to the selected table at the same time as the ID. Both are
                // restored together if the save fails.
                txtOldJGBID.Value = cbxJGBID.SelectedValue.Trim();
                // These run for every save, after all copying and recalculation, so the ratios are
                // computed from the final detail lines.
                InsertCostLinesAndPriceItems(fDBERP, SQL, txtBJDID.Text.Trim(), cbxJGBID.SelectedValue.Trim(), txtJGCIDS.Text.Trim(), CurSession);
                XLBJDCalcUtils.CalcQuoteDetailRatios(fDBERP, SQL, txtBJDID.Text.Trim());
                // If saving removed lines so that the current page now starts beyond the end, the
                // grid moves back one page. For example, with 20 rows per page and 40 rows on page
                // 3, (3-1)*20 = 40 >= 40, so page 2 is shown. Page 1 is never moved. Only one step
                // back is taken.
                if (pgBar.CurrentPageIndex != 1 && (pgBar.CurrentPageIndex - 1) * pgBar.PageSize >= iMXPageCount)
                {
                    // For example, with 20 rows per page and 45 rows counted, page 3 gives 40 >=
                    // 45, which is false, so page 3 stays. With 40 rows counted it moves to page
                    // 2.
                    pgBar.CurrentPageIndex = pgBar.CurrentPageIndex - 1;
                }
                // The grid is reloaded with the filters that are still on the page, so the user
                // sees the same filtered view after saving.
                entity.XLXSBJDMX.curPageIndex = pgBar.CurrentPageIndex;
                entity.XLXSBJDMX.curPageSize = pgBar.PageSize;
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
                // These two filters come from page parameters rather than from form fields, so
                // they follow the URL the page was opened with.
                entity.XLXSBJDMX.sBZBJDIDFilter = PageParam.GetRTrimString("BZBJDID");
                entity.XLXSBJDMX.sCPCFXLBZ = PageParam.GetRTrimString("CPCFXLBZ");
                entity.XLXSBJDMX.BJDID = txtBJDID.Text.Trim();
                entity.XLXSBJDMX.sXSYZJEFilter = txtXSJEYZ.Text.Trim();
                // Query fills Entites, which becomes the grid's data source. The grid then shows
                // the rows as stored by this uncommitted transaction's work, provided the entity
                // reads through the same connection.
                entity.XLXSBJDMX.Query();
                grdQuotationItems.DataSource = entity.XLXSBJDMX.Entites;
                grdQuotationItems.DataBind();
                // This clears the grid's pending-change flag so the rebound rows do not count as
                // unsaved edits.
                grdQuotationItems.SaveDataInfo.SaveDataFlag = DSaveDataFlag.None;
                // Checks of quantities and factor values run inside the transaction, after the
                // detail lines have their final values.
                ShowBJSLYZZCheckOrZDFX(fDBERP, SQL, txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), GetOption("BJU003"), pBJFLXXInfo.XLXSBJFL_XTCPBJYZ);

                // Configuration 100860068 is read only for its ProjectNameAdditionalSurcharge
                // setting.
                BidFormConfig pXMMCPZInfo = XLBJDUtils.GetQuotationConfig(100860068);
                // The project-name surcharge rows are rebuilt only when configuration 100860068
                // enables it and the project name changed since the last load or save. Old rows
                // are deleted before the new ones are inserted.
                if (pXMMCPZInfo.ProjectNameAdditionalSurcharge == "Y")
                {
                    if (!txtOLDXM.Value.Equals(txtXM.Text.Trim()))
                    {
                        // Deleting first keeps the surcharge rows from piling up. Every rebuild
                        // leaves only rows for the current project name.
                        DelXLXSBJZDCZ(fDBERP, SQL, txtBJDID.Text.Trim());
                        InsXLXSBJZDCZ(fDBERP, SQL, txtBJDID.Text.Trim(), txtXM.Text.Trim(), CurSession);
                    }
                }
                // The remembered project name is updated whether or not the setting is on.
                // Enabling it later compares against the name from the last successful save.
                txtOLDXM.Value = txtXM.Text.Trim();

                // The submit flag is updated only when txtOLDBJDID holds an ID.
                if (!txtOLDBJDID.Value.Trim().Equals(""))
                {
                    // UpdateTJBZ is called with the new ID and "Insert".
                    XLBJDUtils.UpdateTJBZ(fDBERP, SQL, txtBJDID.Text.Trim(), "Insert");
                }

                // Attachment fields are stored only when their panel is visible. Each key in
                // sFJXXParams is used both as a column name and as a parameter name. An existing
                // row is updated and a missing row is inserted. With no keys, only the maintainer
                // fields are written.
                if (divFJXX.Visible)
                {
                    SQL.Clear();
                    // A cheap existence query decides between update and insert. Only the row
                    // count is used, not the selected value.
                    SQL.Add("select 1 from XLXSBJKZXX where XLXSBJKZXX_BJDID = :pBJDID ");
                    SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                    DataSet dsFJXX = fDBERP.OpenDataSet(SQL);
                    if (dsFJXX.Tables[0].Rows.Count > 0)
                    {
                        SQL.Clear();
                        SQL.Add(" update XLXSBJKZXX set XLXSBJKZXX_WHRID = :pWHRID, XLXSBJKZXX_WHR = :pWHR, XLXSBJKZXX_WHSJ = :pWHSJ ");
                        // Each key adds a ", key = :key" pair. For a key K the statement gains ",
                        // K = :K", and its value is bound under the same name.
                        foreach (string sKey in entity.sFJXXParams.Keys)
                        {
                            string sParam = sKey;
                            SQL.Add(" ," + sParam + " = :" + sParam);
                            SQL.ParamByName(sParam).Value = entity.sFJXXParams[sParam];
                        }
                        SQL.Add(" where XLXSBJKZXX_BJDID = :pBJDID ");
                        SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                        SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                        SQL.ParamByName("pWHR").Value = CurSession.UserName;
                        // The time here is passed through CMISproConvert.ConvertTime, while the
                        // other tables in this method bind DateTime.Now directly.
                        SQL.ParamByName("pWHSJ").Value = CMISproConvert.ConvertTime(System.DateTime.Now);
                        fDBERP.ExecSQL(SQL);
                    }
                    else
                    {
                        SQL.Clear();
                        SQL.Add("insert into XLXSBJKZXX");
                        // The column list and the value list loop over the same keys in the same
                        // order, so each column lines up with its parameter. The trailing comma
                        // after each key is followed by the maintainer columns.
                        SQL.Add("(XLXSBJKZXX_BJDID,");
                        foreach (string sKey in entity.sFJXXParams.Keys)
                        {
                            string sParam = sKey;
                            // Each key is followed by a comma, and the maintainer columns close
                            // the list. With keys A and B the columns read "(XLXSBJKZXX_BJDID,A,
                            // B, XLXSBJKZXX_WHRID, ...)".
                            SQL.Add(sParam + ",");
                        }
                        SQL.Add(" XLXSBJKZXX_WHRID, XLXSBJKZXX_WHR, XLXSBJKZXX_WHSJ)");
                        SQL.Add("values");
                        // The ID parameter is named after its column, XLXSBJKZXX_BJDID. The names
                        // of the other parameters match their columns as well.
                        SQL.Add("(:XLXSBJKZXX_BJDID,");
                        foreach (string sKey in entity.sFJXXParams.Keys)
                        {
                            string sParam = sKey;
                            SQL.Add(":" + sParam + ",");
                            SQL.ParamByName(sParam).Value = entity.sFJXXParams[sParam];
                        }
                        SQL.Add(" :XLXSBJKZXX_WHRID, :XLXSBJKZXX_WHR, :XLXSBJKZXX_WHSJ)");
                        SQL.ParamByName("XLXSBJKZXX_BJDID").Value = txtBJDID.Text.Trim();
                        SQL.ParamByName("XLXSBJKZXX_WHRID").Value = CurSession.UserId;
                        SQL.ParamByName("XLXSBJKZXX_WHR").Value = CurSession.UserName;
                        SQL.ParamByName("XLXSBJKZXX_WHSJ").Value = CMISproConvert.ConvertTime(System.DateTime.Now);
                        fDBERP.ExecSQL(SQL);
                    } 
                }
                // The commit comes only after the attachment write. Any exception up to this
                // point, from copying, calculation, grid reload or checks, rolls everything back.
                fDBERP.CommitTrans();
            }
            catch (Exception ex)
            {
                // The rollback comes first, then the three hidden baselines get their values from
                // before the save. The next attempt then compares against, and copies from, the
                // same source as this one.
                fDBERP.RollbackTrans();
                txtOLDBJDID2.Value = sPrevOLDBJDID2;
                txtOldJGBID.Value = sPrevOldJGBID;
                txtOLDXM.Value = sPrevOLDXM;
                // The text of jjyzSQL is shown together with the error, so the factor SQL that was
                // being built can be seen. Validation text is cleared so no stale message is shown
                // after a failed save.
                ShowMessage(jjyzSQL + " " + ex.Message);
                txtLogicValid.Value = "";
                // Returning here skips the validation display, the price baseline update, the form
                // reload and the base action.
                return false;
            }
            #endregion 完成主表的保存

            #region 完成逻辑验证的显示判断
            // The new validation text is shown before the text kept from before this save, so the
            // latest results come first.
            if (!txtLogicValid.Value.Trim().Equals(""))
                ShowMessage(txtLogicValid.Value);
            if (!sOldJJYZValidMsg.Trim().Equals(""))
                ShowMessage(sOldJJYZValidMsg);
            // The field is emptied after display. A later postback does not treat these messages
            // as the old text that has to be shown again.
            txtLogicValid.Value = "";
            #endregion 完成逻辑验证的显示判断

            // The copy and aluminium prices remembered here are what the next edit-mode save
            // compares against.
            txtOLDTJ.Value = txtTJ.Value.ToString();
            txtOLDLJ.Value = txtLJ.Value.ToString();
            // From here on, after a successful commit, the page rebuilds its attachment state,
            // resyncs spec history and reloads the record.
            entity.sYBJDID = "";
            // The attachment panel is set up again for the saved ID with false, true and an empty
            // string. The panel then matches the committed record.
            setFJXXControlState(divFJXX, false, txtBJDID.Text, true, "");
            XSYBJSQFJXX.UpdateLBXSFJXX(this.txtBJDID.Text.Trim());
            // Spec history is synced after the commit, with fDBERP and the session, from the
            // detail lines as they are now stored.
            XLBJDUtils.SyncSpecHistoryByQuoteDetail(fDBERP, CurSession, txtBJDID.Text.Trim());
            // LoadRecord, RefreshForm, SetControlState and FormAreaUpdate run in this order. The
            // controls are filled from the stored record before their state and visible areas are
            // set.
            LoadRecord();
            RefreshForm();
            SetControlState();
            FormAreaUpdate();
            // The base action runs last, and its result is the result of the save.
            return base.Master_AfterSaveAction(sender, e);
        }
        #endregion

    }
}

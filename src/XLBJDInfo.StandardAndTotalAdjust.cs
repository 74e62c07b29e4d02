/*
 * Changes the cable standard on chosen lines of a sales quote and recalculates their costs, and
 * also backs several buttons on the quote page that open child dialogs. UpdateBJCPByXLBZID writes
 * the new standard and selects the matching lines, then stages their line numbers in V_BJDXH under
 * one batch id. It then recalculates each line, rebuilds cost items and refreshes totals through
 * XLBJDUtils and XLBJDCalcUtils helpers that receive that batch id. All of this runs in one DBERP
 * transaction, and the staged rows are deleted afterwards. The click handlers mostly copy page
 * values (quote id, category, selected grid row) into TPageParams before opening a dialog, and
 * lblZJE_Click first refuses when comparison-quote records exist.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
     
        //批量调整所选标准 UpdateBJCPByXLBZID
        private void UpdateBJCPByXLBZID(string sBJDID,string sBJDXHList,string sDZSC)
        {
            // Step 1 runs after BeginTrans, so the catch block's rollback also undoes the new
            // standard written here together with the recalculation steps.
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            // One SqlBuilder is reused for every statement in the method, so each statement starts
            // with Clear(); parameters left from an earlier statement would otherwise remain.
            SqlBuilder sql = new SqlBuilder(database);
            // The helper UpdateXDXLBZID also receives sIndex by ref, so the step label shown in an
            // error message can come from inside that helper, not only from the assignments here.
            string sIndex = "0";
            // These locals are declared once and overwritten for each snapshot row; nothing in
            // them carries meaning from one row to the next except what a loop assigns.
            string sBJDXH = "";//报价单行项号
            string sXH = "";//行项号列表
            string sXlxhid = "";//型号
            string sXlggid = "";//规格
            string sXlbzid = "";//标准
            string sDydjid = "";//电压等级
            string sXlyid = "";
            string sKPBZ = "";
            string sKSBZ = "";
            string sXlSysm = "";
            //1.更新所选明细的标准
            sIndex = "1";
            database.BeginTrans();
            sql.Clear();
            sql.Add("update XLXSBJDMX set  ");
            sql.Add("   XLXSBJDMX_XLBZID= :pXLXSBJDMX_XLBZID,XLXSBJDMX_DZSC=:pDZSC, ");
            sql.Add("   XLXSBJDMX_WHR= :pWHR, XLXSBJDMX_WHRID=:pWHRID,XLXSBJDMX_WHSJ = :pWHSJ ");
            // "1 = 1" lets every later condition, optional or not, be appended with a leading "
            // and ".
            sql.Add("   where 1 = 1 and XLXSBJDMX_BJDID=:pXLXSBJDMX_BJDID ");
            // A blank or whitespace-only sBJDXHList adds no XH condition, so every line of the
            // quote that passes the NOT EXISTS filter gets the new standard.
            if(!sBJDXHList.Trim().Equals(""))sql.Add(" and "+CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH",sBJDXHList));
            // A line is skipped when XLXSBJYLZDMX holds a row linked to it (same BJDID, nonzero
            // BJDXH, non-blank WPID) whose WPID is not one of the two listed values, or whose
            // BZDBZ is not 'Y'. The same filter is repeated in the SELECT and the temp-table
            // INSERT below, so all three statements must be changed together or they will cover
            // different lines.
            sql.Add(" and not exists (select 1 from XLXSBJYLZDMX \r\n                        left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH \r\n                        where XLXSBJYLZD_BJDID = :pXLXSBJDMX_BJDID and XLXSBJYLZDMX_BJDXH = XLXSBJDMX_XH \r\n                        and isnull(XLXSBJYLZDMX_BJDXH,0) <> 0 and isnull(XLXSBJYLZD_WPID,' ') <> ' '\r\n                    and ((isnull(XLXSBJYLZD_WPID,' ') <> '0060' and isnull(XLXSBJYLZD_WPID,' ') <> 'ZZZZ') or isnull(XLXSBJYLZDMX_BZDBZ,'N') <>'Y') )");
            sql.ParamByName("pXLXSBJDMX_BJDID").Value = sBJDID;
            // Every affected line gets the same standard id, taken from the hidden txtPLSZBZID
            // field.
            sql.ParamByName("pXLXSBJDMX_XLBZID").Value = this.txtPLSZBZID.Value.Trim();
            sql.ParamByName("pDZSC").Value = sDZSC;
            sql.ParamByName("pWHR").Value = CurSession.UserName;
            sql.ParamByName("pWHRID").Value = CurSession.UserId;
            sql.ParamByName("pWHSJ").Value = DateTime.Now;
            database.ExecSQL(sql);

            //2.重新计算本次调价明细的各项成本
            string sTimestamp = DateTime.Now.ToString().Trim();//时间戳

            //取出需调整的报价单明细
            sql.Clear();
            // This snapshot is read after the UPDATE and uses the same filters, so
            // XLXSBJDMX_XLBZID in each row already holds the new standard.
            sql.Add(" SELECT XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLBZID,XLXSBJDMX_XLGGID,XLXSBJDMX_DYDJID,");
            sql.Add("       XLXSBJDMX_BJSL,XLXSBJDMX_JLDW,XLXSBJDMX_XLYSID,XLXSBJDMX_BZ,XLXSBJDMX_WGCPBZ ");
            sql.Add("  from  XLXSBJDMX ");
            sql.Add("   where 1 = 1 and XLXSBJDMX_BJDID=:pXLXSBJDMX_BJDID ");
            if (!sBJDXHList.Trim().Equals("")) sql.Add(" and "+CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH",sBJDXHList));
            sql.Add(" and not exists (select 1 from XLXSBJYLZDMX \r\n                        left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH \r\n                        where XLXSBJYLZD_BJDID = :pXLXSBJDMX_BJDID and XLXSBJYLZDMX_BJDXH = XLXSBJDMX_XH \r\n                        and isnull(XLXSBJYLZDMX_BJDXH,0) <> 0 and isnull(XLXSBJYLZD_WPID,' ') <> ' '\r\n                    and ((isnull(XLXSBJYLZD_WPID,' ') <> '0060' and isnull(XLXSBJYLZD_WPID,' ') <> 'ZZZZ') or isnull(XLXSBJYLZDMX_BZDBZ,'N') <>'Y') )");
            sql.ParamByName("pXLXSBJDMX_BJDID").Value = sBJDID;
            DataSet dsBJDMX = database.OpenDataSet(sql);
            // No matching lines means no temp rows and no message; the transaction is committed.
            if (dsBJDMX.Tables[0].Rows.Count > 0)
            {
                // Server time rather than local time is stored as the staged rows' timestamp.
                DateTime dtNow = MISproUtils.GetServerTime();
                // The batch id is one above the current largest V_BJDXH_ID (for example, a maximum
                // of 41 gives 42). The later helpers and the final DELETE use it to pick out only
                // this run's staged line numbers.
                int iID = CMISproDataBase.GetMaxXH("DBERP", "V_BJDXH", "V_BJDXH_ID", "") + 1;
                //向临时表中插入需要重新计算的项
                sql.Clear();
                sql.Add(" insert into V_BJDXH(V_BJDXH_ID,V_BJDXH_TIMESTAMP,V_BJDXH_BJDID,V_BJDXH_BJDXH )");
                // The id and time are constants, so DISTINCT yields one staged row per line number
                // XLXSBJDMX_XH.
                sql.Add(" select distinct :pID,:pTime,XLXSBJDMX_BJDID, XLXSBJDMX_XH ");
                sql.Add(" from XLXSBJDMX ");
                sql.Add("   where 1 = 1 and XLXSBJDMX_BJDID=:pXLXSBJDMX_BJDID ");
                if (!sBJDXHList.Trim().Equals("")) sql.Add(" and "+CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH",sBJDXHList));
                sql.Add(" and not exists (select 1 from XLXSBJYLZDMX \r\n                        left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH \r\n                        where XLXSBJYLZD_BJDID = :pXLXSBJDMX_BJDID and XLXSBJYLZDMX_BJDXH = XLXSBJDMX_XH \r\n                        and isnull(XLXSBJYLZDMX_BJDXH,0) <> 0 and isnull(XLXSBJYLZD_WPID,' ') <> ' '\r\n                    and ((isnull(XLXSBJYLZD_WPID,' ') <> '0060' and isnull(XLXSBJYLZD_WPID,' ') <> 'ZZZZ') or isnull(XLXSBJYLZDMX_BZDBZ,'N') <>'Y') )");
                sql.ParamByName("pID").Value = iID;
                sql.ParamByName("pTime").Value = dtNow;
                sql.ParamByName("pXLXSBJDMX_BJDID").Value = sBJDID;
                database.ExecSQL(sql);

                // Category settings are loaded once. They feed each line's dictionary and the
                // step-5 material-type and decimal-place values.
                ComponentCategoryInfo xlBjflxx = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());
                double dSL = 0;
                string sBJFLID = "", sXSQYID = "", sPJLX = "", sFKQXNR = "", sSYDW = "", sLJJCLLX = "", sJCLLX = "", sCPBJMRXSWS = "";
                try
                {
                    // Everything from step 1 to CommitTrans succeeds or fails as one unit. sIndex
                    // records the last step reached, and the error message reports it.
                    //①重新计算明细本次成本
                    sIndex = "2";
                    // The dictionary is cleared at the start of each row, because Add throws on a
                    // key that is already present.
                    Dictionary<string, string> dicInit = new Dictionary<string,string>();
                    // These outputs are set to 0 only once, before the loop. Each row's values are
                    // whatever UpdateBjdDetailCosts leaves in them through the ref parameters.
                    double dClzl = 0, dJGBBJ = 0, dJGBJJ = 0, dCLCB = 0, dBJDHQCLCB = 0;
                    int iXSWS = 0;
                    for (  iXSWS = 0; iXSWS <dsBJDMX.Tables[0].Rows.Count; iXSWS++)
                    {
                        //各项信息
                        sBJDXH = dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_XH"].ToString().Trim();
                        sXlxhid = dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_XLXHID"].ToString().Trim();
                        sXlggid = dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_XLGGID"].ToString().Trim();
                        sXlbzid = dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_XLBZID"].ToString().Trim();
                        sDydjid = dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_DYDJID"].ToString().Trim();
                        // The current standard is kept aside here and later written to
                        // XLXSBJDMX_XDXLBZID for the same line.
                        sXlSysm = sXlbzid;

                        //根据报价方式标识,设置变量值
                        dicInit.Clear();
                        dicInit.Add("sXH", sBJDXH);
                        dicInit.Add("fBJSL", dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_BJSL"].ToString().Trim());
                        dicInit.Add("sJLDW", dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_JLDW"].ToString().Trim());
                        // Every value is passed as text. Numbers such as the decimal places are
                        // converted with ToString, and the tax-inclusive checkbox becomes "Y" or
                        // "N".
                        dicInit.Add("iXSWS", DecimalPlaces.ToString().Trim());
                        dicInit.Add("sXSQYID", this.cbxXSQYID.SelectedValue.Trim());
                        dicInit.Add("sBJFLID", this.CategoryCombo.SelectedValue.Trim());
                        dicInit.Add("sJGBID", this.cbxJGBID.SelectedValue.Trim());
                        dicInit.Add("sBJDHQLY", xlBjflxx.XLXSBJFL_BJDHQLY);
                        dicInit.Add("sBJRQ", this.datQuotationDate.Text.Trim());
                        dicInit.Add("sJGBIDS", this.txtJGBIDS.Text.Trim());
                        dicInit.Add("fJZBJHS", this.TaxInclusiveCheck.Checked ? "Y" : "N");
                        dicInit.Add("sLJJCLLX", xlBjflxx.XLXSBJFL_LJJCLLX);
                        dicInit.Add("sJCLLX", xlBjflxx.XLXSBJFL_BJJCLLX);
                        dicInit.Add("sBJLY", this.txtBJLY.Text.Trim());
                        dicInit.Add("sJSBLFS", this.txtJSBLFS.Text.Trim());
                        dicInit.Add("sTZCLHQ", xlBjflxx.XLXSBJFL_TZCLHQ);
                        dicInit.Add("sJGCIDS", this.txtJGCIDS.Text.Trim());
                        dicInit.Add("sJGBTJYS", this.txtJGBTJYS.Text.Trim());
                        dicInit.Add("sTBJCLID", xlBjflxx.XLXSBJFL_TBJCLID);
                        dicInit.Add("sLBJCLID", xlBjflxx.XLXSBJFL_LBJCLID);
                        dicInit.Add("sTJ", this.txtTJ.Text.Trim());
                        dicInit.Add("sLJ", this.txtLJ.Text.Trim());
                        dicInit.Add("sBJU003", GetOption("BJU003"));
                        dicInit.Add("sBJU018", GetOption("BJU018"));

                        //根据报价方式,重新计算成本
                        sKPBZ = "N";
                        sKSBZ = "N";
                        // A new dictionary per row means Count > 0 only when the helper filled it
                        // for this line.
                        Dictionary<string, double> dicJJAJJJZ = new Dictionary<string,double>();
                        XLBJDUtils.UpdateBjdDetailCosts(database, sql, sBJDID, sXlxhid, sXlggid, sXlbzid, sDydjid, dicInit, ref dJGBBJ, ref dJGBJJ, ref dCLCB, ref dBJDHQCLCB, ref dClzl,ref dicJJAJJJZ,ref sKPBZ,ref sKSBZ);

                       

                        //更新价格包 计算结果
                        if (dicJJAJJJZ.Count > 0) {
                            sql.Clear();
                            sql.Add("update XLXSBJDJJYZ set XLXSBJDJJYZ_YZZ01=:pYZZ01,XLXSBJDJJYZ_YZZ02=:pYZZ02,XLXSBJDJJYZ_YZZ03=:pYZZ03,XLXSBJDJJYZ_YZZ04=:pYZZ04,XLXSBJDJJYZ_YZZ05=:pYZZ05,");
                            sql.Add("                       XLXSBJDJJYZ_YZZ06=:pYZZ06,XLXSBJDJJYZ_YZZ07=:pYZZ07,XLXSBJDJJYZ_YZZ08=:pYZZ08,XLXSBJDJJYZ_YZZ09=:pYZZ09,XLXSBJDJJYZ_YZZ10=:pYZZ10 ");
                            sql.Add(" where XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=:pBJDXH");
                            sql.ParamByName("pBJDID").Value = sBJDID;
                            sql.ParamByName("pBJDXH").Value = sBJDXH;
                            sql.ParamByName("pYZZ01").Value = dicJJAJJJZ["JZ01"];
                            sql.ParamByName("pYZZ02").Value = dicJJAJJJZ["JZ02"];
                            sql.ParamByName("pYZZ03").Value = dicJJAJJJZ["JZ03"];
                            sql.ParamByName("pYZZ04").Value = dicJJAJJJZ["JZ04"];
                            sql.ParamByName("pYZZ05").Value = dicJJAJJJZ["JZ05"];
                            sql.ParamByName("pYZZ06").Value = dicJJAJJJZ["JZ06"];
                            sql.ParamByName("pYZZ07").Value = dicJJAJJJZ["JZ07"];
                            sql.ParamByName("pYZZ08").Value = dicJJAJJJZ["JZ08"];
                            sql.ParamByName("pYZZ09").Value = dicJJAJJJZ["JZ09"];
                            sql.ParamByName("pYZZ10").Value = dicJJAJJJZ["JZ10"];
                            database.ExecSQL(sql);
                        }


                        // Writes the recalculated costs back to the line and resets both
                        // manual-adjustment flags (JGBBJTZ, BJDHQCLCBTZ) to 'N'. The update time
                        // is fetched from the server again for each row.
                        sql.Clear();
                        sql.Add("update XLXSBJDMX set ");
                        sql.Add("   XLXSBJDMX_JGBBJ = :pJGBBJ, ");
                        sql.Add("   XLXSBJDMX_JGBBJTZ = 'N', ");
                        sql.Add("   XLXSBJDMX_JGBBJGXSJ=:pJGBBJGXSJ,");
                        sql.Add("   XLXSBJDMX_JGBJJ = :pJGBJJ, ");
                        sql.Add("   XLXSBJDMX_CLCB = :pCLCB, ");
                        sql.Add("   XLXSBJDMX_BJDHQCLCB = :pBJDHQCLCB, ");
                        sql.Add("   XLXSBJDMX_BJDHQCLCBTZ = 'N', ");
                        sql.Add("   XLXSBJDMX_WGCPBZ = :pWGCPBZ, ");
                        sql.Add("   XLXSBJDMX_JGFBZ = :pJGBZ, ");
                        sql.Add("   XLXSBJDMX_CLZL = :pCLZL, ");
                        sql.Add("   XLXSBJDMX_XDXLBZID = :pXDXLBZID ");
                        sql.Add(" where 1=1 ");
                        sql.Add("   and XLXSBJDMX_BJDID = :pBJDID ");
                        sql.Add("   and XLXSBJDMX_XH = :pXH ");
                        sql.ParamByName("pJGBBJ").Value = dJGBBJ;
                        sql.ParamByName("pJGBBJGXSJ").Value = MISproUtils.GetServerTime();
                        sql.ParamByName("pJGBJJ").Value = dJGBJJ;
                        sql.ParamByName("pCLCB").Value = dCLCB;
                        sql.ParamByName("pBJDHQCLCB").Value = dBJDHQCLCB;
                        sql.ParamByName("pCLZL").Value = dClzl;
                        sql.ParamByName("pWGCPBZ").Value = sKPBZ;
                        sql.ParamByName("pJGBZ").Value = sKSBZ;
                        sql.ParamByName("pXDXLBZID").Value = sXlSysm;

                        sql.ParamByName("pBJDID").Value = sBJDID;
                        sql.ParamByName("pXH").Value = sBJDXH;
                        database.ExecSQL(sql);
                        dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_WGCPBZ"] = sKPBZ;
                    }

                    //②更新约定型号、标准、规格ID
                    XLBJDUtils.UpdateXDXLBZID(database, sql, sBJDID, "", 0, iID, ref sIndex);

                    sIndex = "3";
                    // These header values come from the page controls and are read once, so every
                    // line's cost items use the same region, category and payment settings.
                    sBJFLID = this.CategoryCombo.SelectedValue.Trim();
                    sXSQYID = this.cbxXSQYID.SelectedValue.Trim();
                    sPJLX = this.cbxPJLX.SelectedValue.Trim();
                    sFKQXNR = this.cbxFKQXNR.SelectedValue.Trim();
                    sSYDW = this.cbxSYDWID.SelectedValue.Trim();
                    //重新插入各明细的成本项
                    for (iXSWS = 0; iXSWS < dsBJDMX.Tables[0].Rows.Count; iXSWS++)
                    {
                        //各项信息
                        sKPBZ = dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_WGCPBZ"].ToString().Trim();
                        // sKPBZ comes from the snapshot, which the first loop updated, so cost items
                        // get the WGCPBZ value written by this recalculation.
                        sBJDXH = dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_XH"].ToString().Trim();
                        sXlxhid = dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_XLXHID"].ToString().Trim();
                        sXlggid = dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_XLGGID"].ToString().Trim();
                        sXlbzid = dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_XLBZID"].ToString().Trim();
                        sDydjid = dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_DYDJID"].ToString().Trim();
                        sXlyid = dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_XLYSID"].ToString().Trim();
                        // Quantity is stored as text in the snapshot and converted to a number
                        // here. The line number is converted with StrToInt in the call below.
                        dSL = CMISproConvert.StrToFloat(dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_BJSL"].ToString().Trim());

                        XLBJDUtils.InsertBJDCostItems(database, sql, sBJFLID, sBJDID, CMISproConvert.StrToInt(sBJDXH), dSL
                        , sXlxhid, sXlggid, sXlbzid, sDydjid, sXSQYID, sPJLX, sFKQXNR
                        , sSYDW, dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_JLDW"].ToString().Trim(), GetOption("BJU003"), sKPBZ ,sXlyid);
                    }

                    sIndex = "4";
                    // Rebuilds the quote's material-cost and price-factor data in Add mode, using
                    // the current price package, the current user, option BJU003 and the
                    // tax-inclusive setting.
                    InsertCLCBandJJYZ(TControlState.Add, sBJDID, this.cbxJGBID.SelectedValue.Trim(), CurSession.UserId, CurSession.UserName, GetOption("BJU003"), this.TaxInclusiveCheck.Checked);
                    sIndex = "5";

                    sLJJCLLX = xlBjflxx.XLXSBJFL_LJJCLLX;
                    sJCLLX = xlBjflxx.XLXSBJFL_BJJCLLX;
                    sCPBJMRXSWS = xlBjflxx.XLXSBJFL_CPBJMRXSWS;
                    // Builds a comma-separated list of the recalculated line numbers. For example,
                    // rows 3, 5 and 8 give "3,5,8," and the trims below reduce it to "3,5,8".
                    for (iXSWS = 0; iXSWS < dsBJDMX.Tables[0].Rows.Count; iXSWS++)
                    {
                        //记录是待价格计算的行项号列表
                        sXH = sXH + dsBJDMX.Tables[0].Rows[iXSWS]["XLXSBJDMX_XH"].ToString().Trim() + ",";
                    }
                    //去掉两端的逗号
                    sXH = sXH.TrimStart(',').TrimEnd(',');

                    // Deletes the BJDCLYLBL data for the lines staged under this batch id, before
                    // UpdateBJDMX recalculates those lines.
                    XLBJDUtils.DeleteBJDCLYLBL(database, sBJDID, sBJFLID, "", iID);

                    // Recalculates the staged lines using the category's material types and
                    // default decimal places. The remaining literals switch off the helper's
                    // optional behaviours, and DateTime.MinValue stands for no date.
                    XLBJDUtils.UpdateBJDMX(database, sql, sBJFLID, sBJDID, DecimalPlaces, sJCLLX, sLJJCLLX, sCPBJMRXSWS, "", 0, false, false, false, "", DateTime.MinValue, false, iID);

                    sIndex = "6";
                    // Checks and updates quantity-related factor values for the quote using
                    // options BJU002 and BJU003.
                    XLBJDCalcUtils.Check_UpdBJSLYZZ(database, sql, sBJDID, sBJFLID, GetOption("BJU002"), GetOption("BJU003"));

                    sIndex = "7";
                    // The refresh handler is called directly with null sender and args, still
                    // inside the transaction, so it must not depend on either argument.
                    this.btnRefreshDRBJDMX_Click(null, null);//刷新

                    // The message is queued before CommitTrans. If the commit throws, the catch
                    // block still runs and queues the error message as well.
                    this.ShowMessage("调整完成！");
                    database.CommitTrans();
                }
                catch (Exception ex)
                {
                    // The error text is the step label, a "|", then the full exception text, for
                    // example "3|System.Exception: ...".
                    database.RollbackTrans();
                    this.ShowMessage("批量调整标准出现异常，请联系系统管理员。详细信息：" + 
                        sIndex + "|" +ex.ToString().Trim());
                }

                //删除临时表数据
                sql.Clear();
                // This cleanup runs after the transaction has ended, whether it was committed or
                // rolled back. It removes only this batch's staged rows for this quote.
                sql.Add("delete from V_BJDXH where V_BJDXH_ID=:pVID and V_BJDXH_BJDID =:pBJDID ");
                sql.ParamByName("pVID").Value = iID;
                sql.ParamByName("pBJDID").Value = sBJDID;
                database.ExecSQL(sql);
            }
            else
            {
                // Because the UPDATE used the same filters as the empty SELECT, there is nothing
                // to recalculate here; committing just closes the transaction opened before step
                // 1.
                database.CommitTrans();
            }
        }

        //报价说明
        protected void btnBJSM_Click(object sender, EventArgs e)
        {
            // Opens the quote-description dialog for this quote and customer.
            TPageParams pageParam = new TPageParams();
            pageParam.UrlPath = "XLBJD_BJSMInfo.aspx";
            pageParam.AddString("BJDID", this.txtBJDID.Text.Trim());
            pageParam.AddString("KHMC", this.txtCustomer.Text.Trim());
            // The dialog is editable only while the total-amount link lblZJE is enabled.
            pageParam.AddString("CanEdit", this.lblZJE.Enabled ? "Y" : "N");
            this.OpenDialog(pageParam);
        }

        protected void btnBZGX_Click(object sender, EventArgs e)
        {
            // Needs a selected grid row, because the selected line's model, specification,
            // standard and voltage ids are passed on; _SelectedIndex below 0 means no row is
            // selected.
            if (this.grdQuotationItems._SelectedIndex < 0) { 
                ShowMessage("请选择一条明细！");
                return;
            }

            TPageParams pageParam = new TPageParams();
            pageParam.UrlPath = "BJCPFZGXList.aspx";
            pageParam.AddString("BJDID", this.txtBJDID.Text.Trim());
            pageParam.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
            pageParam.AddString("XLXHID", this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLXHID", this.grdQuotationItems._SelectedIndex));
            pageParam.AddString("XLGGID", this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLGGID", this.grdQuotationItems._SelectedIndex));
            pageParam.AddString("XLBZID", this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLBZID", this.grdQuotationItems._SelectedIndex));
            pageParam.AddString("DYDJID", this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_DYDJID", this.grdQuotationItems._SelectedIndex));
            // Opens the dialog as a numbered module and passes the client id of btnRefreshCLHQTZ.
            this.OpenModuleDialog(100860122, pageParam, this.btnRefreshCLHQTZ.ClientID);
        }

        protected void btnWJGL_Click(object sender, EventArgs e)
        {
            // Opens the file-management list for the current quote.
            TPageParams pageParam = new TPageParams();
            pageParam.UrlPath = "WJGLList.aspx";
            pageParam.AddString("BJDID", this.txtBJDID.Text.Trim());
            this.OpenDialog(pageParam);
        }

        //调整总金额
        protected void lblZJE_Click(object sender, EventArgs e)
        {
            //校验是否存在比对报价，若存在则不允许更改
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            // Any comparison row for this quote whose BDBZ differs from '0' blocks the adjustment.
            // Under SQL comparison rules, rows with a NULL BDBZ do not match and so do not block
            // it.
            SqlBuilder checkSql = new SqlBuilder(database);
            checkSql.Add("select  top 1 XLXSBJDBDMX_BJDID from XLXSBJDBDMX where XLXSBJDBDMX_BJDID = :pBJDID and XLXSBJDBDMX_BDBZ <> '0' ");
            checkSql.ParamByName("pBJDID").Value = this.txtBJDID.Text.Trim();
            DataSet dsCheck = database.OpenDataSet(checkSql);
            if (dsCheck.Tables.Count > 0 && dsCheck.Tables[0].Rows.Count > 0) {
                 ShowMessage("已经存在比对报价记录，不允许调整报价总金额！");
                    return;
            }

            ComponentCategoryInfo xlBjflxx = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());
            TPageParams pageParam = new TPageParams();
            pageParam.UrlPath = "XLBJD_ZJEInfo.aspx";
            pageParam.AddString("BJDID", this.txtBJDID.Text.Trim());
            pageParam.AddString("iXSWS", DecimalPlaces.ToString().Trim());
            pageParam.AddString("ZJE", this.txtZJE.Value.ToString().Trim());
            pageParam.AddString("YSFY", this.txtYSFY.Value.ToString().Trim());
            pageParam.AddString("BJHYF", xlBjflxx.XLXSBJFL_BJHYF);
            // lstXH keeps every checked row's line number, including "" and "0", while the three
            // strings below skip those values. So GXMX becomes "Y" whenever any row is checked.
            List<string> lstXH = new List<string>();
            lstXH.Clear();
            string sXH = "0", sBJDXHList = "",sBJDXHList_GX_SD="", sBJDXHList_GX_WSD = "";
            // CheckedRows holds comma-separated grid row indexes, for example "0,2" for the first
            // and third rows. These are read only when the grid is in checkbox mode.
            if (this.grdQuotationItems.CheckBox && !string.IsNullOrEmpty(this.grdQuotationItems.CheckedRows))
            {
                string[] arrChecked = this.grdQuotationItems.CheckedRows.Split(',');
                foreach (string iChecked in arrChecked)
                {
                    int iRow = CMISproConvert.StrToInt(iChecked.Trim());
                    string sCode = this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iRow);
                    lstXH.Add(sCode);
                    if (!sCode.Equals("") && !sCode.Equals("0"))
                    {
                        sBJDXHList = sBJDXHList + (sCode) + ",";
                    }

                    if (!sCode.Equals("") && !sCode.Equals("0"))
                    {
                        // Checked lines are split by BJSDBZ: 'Y' goes to the manually priced list,
                        // and any other value goes to the other list.
                        if (this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJSDBZ", iRow).ToString().Trim().Equals("Y"))
                        {
                            sBJDXHList_GX_SD = sBJDXHList_GX_SD + (sCode) + ",";
                        }
                        else
                        { 
                            sBJDXHList_GX_WSD = sBJDXHList_GX_WSD + (sCode) + ",";
                        }
                    }
                }
            }
            // Removes the trailing comma left by the loop, for example "4,7," becomes "4,7".
            sBJDXHList = sBJDXHList.TrimStart(',').TrimEnd(',');
            sBJDXHList_GX_SD = sBJDXHList_GX_SD.TrimStart(',').TrimEnd(',');
            sBJDXHList_GX_WSD = sBJDXHList_GX_WSD.TrimStart(',').TrimEnd(',');
            // FirstXH is the first row, in NewRows order, whose quantity text is neither "0" nor
            // empty and whose BJSDBZ is not 'Y'. When rows are checked, that row must also be
            // among them. The value stays "0" if no row qualifies. Because these are string
            // comparisons, a quantity of "0.00" counts as nonzero.
            if (lstXH.Count != 0)
            {
                pageParam.AddString("GXMX", "Y");
                pageParam.AddString("sBJDXHList", sBJDXHList);
                pageParam.AddString("sBJDXHList_GX_SD", sBJDXHList_GX_SD);//已手动录入净价的行项目列表
                pageParam.AddString("sBJDXHList_GX_WSD", sBJDXHList_GX_WSD);//未手动录入净价的行项目列表
                foreach (GridViewRow gr in this.grdQuotationItems.NewRows)
                {
                    if (!this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJSL", gr).ToString().Trim().Equals("0") && !this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJSL", gr).ToString().Trim().Equals("") && !this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJSDBZ", gr).ToString().Trim().Equals("Y"))
                    {
                        if (lstXH.Contains(this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", gr).ToString().Trim()))
                        {
                            sXH = this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", gr).ToString().Trim();
                            break;
                        }
                    }
                }
            }
            else
            {
                pageParam.AddString("GXMX", "N");
                foreach (GridViewRow gr in this.grdQuotationItems.NewRows)
                {
                    if (!this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJSL", gr).ToString().Trim().Equals("0") && !this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJSL", gr).ToString().Trim().Equals("") && !this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJSDBZ", gr).ToString().Trim().Equals("Y"))
                    {
                        sXH = this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", gr).ToString().Trim();
                        break;
                    }
                }
            }

            pageParam.AddString("FirstXH", sXH);
            // Factor settings are fetched only while txtBJDYZ is empty and are then kept in page
            // fields. The returned dictionary must contain all eight keys, or the indexer throws.
            if (this.txtBJDYZ.Text.Trim().Equals("")) {
                Dictionary<string, string> dicTemp = XLBJDUtils.GetBJDYZ(this.CategoryCombo.SelectedValue.Trim());
                this.txtBJDYZ.Text = dicTemp["BJDYZ"];
                this.txtTJYSList.Text = dicTemp["TJYSList"];
                this.txtYZWPIDList.Text = dicTemp["YZWPIDList"];
                this.txtReadOnlyYZ.Text = dicTemp["ReadOnlyYZ"];
                this.txtZDWPIDList.Text = dicTemp["ZDWPIDList"];
                this.txtPFYZID.Text = dicTemp["PFYZ"];
                this.txtBTYZ.Text = dicTemp["BTYZ"];
                this.txtXSJEYZ.Text = dicTemp["XSJEYZ"];
            }
            // The category's display switches are passed to the dialog as "Y" or "N" strings.
            pageParam.AddString("XSBJDHQLJ", xlBjflxx.XSBJDHQLJ() ? "Y" : "N");
            pageParam.AddString("XSLJ", xlBjflxx.XSLJ() ? "Y" : "N");
            pageParam.AddString("XSJJ", xlBjflxx.XSJGBJJChecked() ? "Y" : "N");
            pageParam.AddString("XSJCL", xlBjflxx.XSJCL() ? "Y" : "N");
            pageParam.AddString("XSLJJCL", xlBjflxx.XSLJJCL() ? "Y" : "N");
            pageParam.AddString("XSJSJ", xlBjflxx.XSJSJ() ? "Y" : "N");
            pageParam.AddString("JCLLX", xlBjflxx.XLXSBJFL_BJJCLLX);
            pageParam.AddString("LJJCLLX", xlBjflxx.XLXSBJFL_LJJCLLX);
            pageParam.AddString("XSTZJG", xlBjflxx.XLXSBJFL_XSTZCPBJ );
            pageParam.AddString("XSTZZDXJ", xlBjflxx.XLXSBJFL_XSTZZDXJ);
            pageParam.AddString("XSTZJE", xlBjflxx.XLXSBJFL_XSTZBJJE);
            pageParam.AddString("CPBJMRXSWS", xlBjflxx.XLXSBJFL_CPBJMRXSWS);
            pageParam.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
            // Passes the client id of btnRefresh1 to the dialog.
            pageParam.AddString("btnRefresh1", this.btnRefresh1.ClientID.Trim());
            OpenDialog(pageParam);
        }

        protected void linkZZL_Click(object sender, EventArgs e)
        {
            TPageParams pageParam = new TPageParams();
            // The material-weight list page depends on whether IsJGEJGB returns true for the
            // currently selected price package.
            if (XLBJDUtils.IsJGEJGB(this.cbxJGBID.SelectedValue.Trim()))
                pageParam.UrlPath = "../Components/N_XLBJCL/XLBJD_JGECLZLList.aspx";
            else
                pageParam.UrlPath = "../Components/N_XLBJCL/XLBJD_CLZLList.aspx";
            pageParam.AddString("BJDID", this.txtBJDID.Text.Trim());
            OpenModuleDialog(102579012, pageParam);
        }

        protected void lblZLGZCLS_Click(object sender, EventArgs e)
        {
            // Passes the category's ZLGZCLS setting along with the quote id.
            ComponentCategoryInfo xlBjflxx = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());
            TPageParams pageParam = new TPageParams();
            pageParam.UrlPath = "XLBJD_ZLGZCLList.aspx";
            pageParam.AddString("BJDID", this.txtBJDID.Text.Trim());
            pageParam.AddString("ZLGZCLS", xlBjflxx.XLXSBJFL_ZLGZCLS);
            OpenDialog(pageParam);
        }


    }
}

/*
 * Two grid events prepare a quote detail row: one for a newly added row and one for a copied row.
 * Both first make sure the master dataset holds the quote-category settings, loading them from the
 * category when txtBJDYZ is blank. Both then call InitGrid with those settings. Each then writes
 * the row's starting values into e.ResultPairs. A new row gets a default unit, quantity,
 * maintainer, remark and a set of "TZYZ_" factor values. A copied row gets its sequence fields
 * reset to "0" and is stamped with the current user and time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS.Workflow;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// 报价单明细新增记录处理事件
        /// </summary>
        protected void grdXLBJDMX_NewRecord(object sender, NewRecordEventArgs e)
        {
            //读取出报价分类信息表对应的人员
            ComponentCategoryInfo bjFLXX = XLBJDUtils.GetBJFLXX(e.MasterDataSet["cbxBJFLID"].Trim());
            // Only an exact "Y" in the hidden IsXJY, IsSJY and IsHJY fields counts as true. The
            // resulting list is passed as the last argument to InitGrid.
            string strRYIDList = XLBJDUtils.GetHidJSLMList(e.MasterDataSet["cbxBJFLID"].Trim(), IsXJY.Value.Equals("Y"), IsSJY.Value.Equals("Y"), IsHJY.Value.Equals("Y"));
            //报价单表上的信息如果空的,则加载报价分类上的数据
            if (e.MasterDataSet["txtBJDYZ"].Trim().Equals(""))
            {
                // The dictionary must contain all nine keys read below, because the Dictionary
                // indexer throws KeyNotFoundException for a missing key.
                Dictionary<string, string> dicBJFL = XLBJDUtils.GetBJDYZ(e.MasterDataSet["cbxBJFLID"].Trim());
                e.MasterDataSet["txtBJDYZ"] = dicBJFL["BJDYZ"];
                e.MasterDataSet["txtTJYSList"] = dicBJFL["TJYSList"];
                e.MasterDataSet["txtYZWPIDList"] = dicBJFL["YZWPIDList"];
                e.MasterDataSet["txtReadOnlyYZ"] = dicBJFL["ReadOnlyYZ"];
                e.MasterDataSet["txtZDWPIDList"] = dicBJFL["ZDWPIDList"];
                e.MasterDataSet["txtPFYZID"] = dicBJFL["PFYZ"];
                e.MasterDataSet["txtBZPFYZID"] = dicBJFL["BZPFYZ"];
                e.MasterDataSet["txtBTYZ"] = dicBJFL["BTYZ"];
                e.MasterDataSet["txtXSJEYZ"] = dicBJFL["XSJEYZ"];
                // These two settings come from the category info object rather than from the
                // GetBJDYZ dictionary.
                e.MasterDataSet["txtTZJGBBJ"] = bjFLXX.XLXSBJFL_TZJGBBJ;
                e.MasterDataSet["txtTZBJDHQLJ"] = bjFLXX.XLXSBJFL_TZBJDHQLJ;
            }
            // This call must come after the fill-in block, because it reads the master fields that
            // the block may have just written.
            InitGrid(e.MasterDataSet["cbxBJFLID"].Trim(), DecimalPlaces, e.MasterDataSet["txtBJDYZ"].Trim(), e.MasterDataSet["txtYZWPIDList"].Trim(), e.MasterDataSet["txtTZJGBBJ"].Trim(),
                e.MasterDataSet["txtTZBJDHQLJ"].Trim(), e.MasterDataSet["txtReadOnlyYZ"].Trim(), e.MasterDataSet["txtZDWPIDList"].Trim(), e.MasterDataSet["txtPFYZID"].Trim(), strRYIDList);

            #region 设置默认计量单位和报价数量
            // The value may contain '|' separators, and only the part before the first one is used
            // for the last factor lookup below.
            string strYSIDXX = GetYSIDXX("BK");
            string strJLDW = GetOption("BJU003");            
            string strBJSL = "0";
            //处理第一行的重量和数量
            if (XLBJDUtils.GetQuotationConfig(100860000).BidQuantityDefaultValue == "Y")
            {
                // The query runs only when both cached first-row fields are empty. If either
                // already holds a value, the database is not read.
                if (e.MasterDataSet["txtFirstJLDW"].Trim().Equals("") && e.MasterDataSet["txtFirstBJSL"].ToString().Trim().Equals(""))
                {
                    TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder dbSQL = new SqlBuilder(dbERP);
                    dbSQL.Clear();
                    // This query takes the first detail row of this quote by XLXSBJDMX_XSSX.
                    // Column 0 is the quantity and column 1 is the unit, and the two assignments
                    // below depend on that order.
                    dbSQL.Add("select top 1 XLXSBJDMX_BJSL,XLXSBJDMX_JLDW from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID order by XLXSBJDMX_XSSX ");
                    dbSQL.ParamByName("pBJDID").Value = e.MasterDataSet["txtBJDID"].Trim();
                    System.Data.DataSet dsBJD = dbERP.OpenDataSet(dbSQL);
                    // A quote with no detail rows yet leaves both fields empty, so the option unit
                    // and "0" stay in effect. For example, a returned row of BJSL "500" and JLDW
                    // "m" caches "m" and "500", and a later call finding them non-empty skips the
                    // query.
                    if (dsBJD.Tables[0].Rows.Count > 0)
                    {
                        e.MasterDataSet["txtFirstJLDW"] = dsBJD.Tables[0].Rows[0][1].ToString().Trim();
                        e.MasterDataSet["txtFirstBJSL"] = dsBJD.Tables[0].Rows[0][0].ToString().Trim();
                    }
                }
                // Each cached value is used only when it is non-empty. Otherwise the BJU003 option
                // unit, or the quantity "0", is kept.
                strJLDW = e.MasterDataSet["txtFirstJLDW"].Trim().Equals("") ? strJLDW : e.MasterDataSet["txtFirstJLDW"].Trim();
                strBJSL = e.MasterDataSet["txtFirstBJSL"].ToString().Trim().Equals("") ? strBJSL : e.MasterDataSet["txtFirstBJSL"].ToString().Trim();
            }

            e.ResultPairs.Add("XLXSBJDMX_XLYSID", strYSIDXX);
            e.ResultPairs.Add("XLXSBJDMX_JLDW", strJLDW);
            e.ResultPairs.Add("XLXSBJDMX_BJSL", strBJSL);
            //设置创建人和创建时间
            e.ResultPairs.Add("XLXSBJDMX_WHR", CurSession.UserName.Trim());
            e.ResultPairs.Add("XLXSBJDMX_WHRID", CurSession.UserId.Trim());
            // DateTime.ToString() formats the server's local time using the current culture.
            e.ResultPairs.Add("XLXSBJDMX_WHSJ", DateTime.Now.ToString().Trim());

            //NEW数据中放置备注字段的文字和默认的值
            string defaultBZ = XLBJDUtils.GetDefaultXLBZID();
            // Remark pairs are added only when the configured id is non-empty and is not the
            // literal "FirstBZ". In every other case the row gets no remark defaults.
            if (!defaultBZ.Equals("")&&!defaultBZ.Equals("FirstBZ"))
            {
                e.ResultPairs.Add("XLXSBJDMX_XLBZID", GetXLBZXX(defaultBZ));
                e.ResultPairs.Add("XLBZ_XLBZMS", GetXLBZMS(defaultBZ));
            }
            #endregion
            // Both unit-like arguments get the BJU003 option, and the four middle arguments are
            // empty strings. Each returned entry becomes a "TZYZ_" + key pair whose value is the
            // double's ToString() text.
            Dictionary<string, double> dicYZ = XLBJDUtils.GetBJDYZZ0(e.MasterDataSet["cbxBJFLID"].Trim(), false, false,
                GetOption("BJU003"), GetOption("BJU003"), "", "", "", "", e.MasterDataSet["txtBJDID"].Trim());
            foreach (string strFLID in dicYZ.Keys)
            {
                string strWZ = strFLID;
                e.ResultPairs.Add("TZYZ_" + strWZ, dicYZ[strWZ].ToString());
            }
            // The next three lookups run only when the master dataset contains the matching field.
            // The key, not the field's value, decides whether a lookup runs, so an empty value is
            // still passed through.
            if (e.MasterDataSet.ContainsKey("cbxPJLX"))
            {
                string strPJLX = e.MasterDataSet["cbxPJLX"].Trim();
                dicYZ = XLBJDUtils.GetBJDYZZ1(e.MasterDataSet["cbxBJFLID"].Trim(), strPJLX, GetOption("BJU003"), GetOption("BJU003"), "", "", "", "", e.MasterDataSet["txtBJDID"].Trim());
                foreach (string strFLID in dicYZ.Keys)
                {
                    string strWZ = strFLID;
                    e.ResultPairs.Add("TZYZ_" + strWZ, dicYZ[strWZ].ToString());
                }
            }
            if (e.MasterDataSet.ContainsKey("cbxFKQXNR"))
            {
                string strFKQXNR = e.MasterDataSet["cbxFKQXNR"].Trim();
                dicYZ = XLBJDUtils.GetBJDYZZ8(e.MasterDataSet["cbxBJFLID"].Trim(), strFKQXNR, GetOption("BJU003"), GetOption("BJU003"), "", "", "", "", e.MasterDataSet["txtBJDID"].Trim());
                foreach (string strFLID in dicYZ.Keys)
                {
                    string strWZ = strFLID;
                    e.ResultPairs.Add("TZYZ_" + strWZ, dicYZ[strWZ].ToString());
                }
            }
            if (e.MasterDataSet.ContainsKey("cbxSYDWID"))
            {
                string strSYDWID = e.MasterDataSet["cbxSYDWID"].Trim();
                dicYZ = XLBJDUtils.GetBJDYZZB(e.MasterDataSet["cbxBJFLID"].Trim(), strSYDWID, GetOption("BJU003"), GetOption("BJU003"), "", "", "", "", e.MasterDataSet["txtBJDID"].Trim());
                foreach (string strFLID in dicYZ.Keys)
                {
                    string strWZ = strFLID;
                    e.ResultPairs.Add("TZYZ_" + strWZ, dicYZ[strWZ].ToString());
                }
            }
            // Split('|')[0] keeps the text before the first '|', so "A|B" gives "A". A value
            // without '|' is passed whole.
            dicYZ = XLBJDUtils.GetBJDYZZD(e.MasterDataSet["cbxBJFLID"].Trim(), strYSIDXX.Split('|')[0].Trim(), GetOption("BJU003"), GetOption("BJU003"), "", "", "", "", e.MasterDataSet["txtBJDID"].Trim());
            foreach (string strYZID in dicYZ.Keys)
            {
                string strWZ = strYZID;
                e.ResultPairs.Add("TZYZ_" + strWZ, dicYZ[strWZ].ToString());
            }
        }

        /// <summary>
        /// Handles a copied detail row. It repeats the new-record preparation of the master
        /// settings and the grid, but fills only sequence and maintainer fields.
        /// </summary>
        protected void grdXLBJDMX_CopyRecord(object sender, CopyRecordEventArgs e)
        {
            //读取出报价分类信息表对应的人员
            ComponentCategoryInfo bjFLXX = XLBJDUtils.GetBJFLXX(e.MasterDataSet["cbxBJFLID"].Trim());
            // The flags are evaluated the same way as in the new-record handler: only an exact "Y"
            // counts.
            string strRYIDList = XLBJDUtils.GetHidJSLMList(e.MasterDataSet["cbxBJFLID"].Trim(), IsXJY.Value.Equals("Y"), IsSJY.Value.Equals("Y"), IsHJY.Value.Equals("Y"));
            //报价单表上的信息如果空的,则加载报价分类上的数据
            if (e.MasterDataSet["txtBJDYZ"].Trim().Equals(""))
            {
                // The master settings are filled in from the category only when txtBJDYZ is blank,
                // so values already on the quote are kept.
                Dictionary<string, string> dicBJFL = XLBJDUtils.GetBJDYZ(e.MasterDataSet["cbxBJFLID"].Trim());
                e.MasterDataSet["txtBJDYZ"] = dicBJFL["BJDYZ"];
                e.MasterDataSet["txtTJYSList"] = dicBJFL["TJYSList"];
                e.MasterDataSet["txtYZWPIDList"] = dicBJFL["YZWPIDList"];
                e.MasterDataSet["txtReadOnlyYZ"] = dicBJFL["ReadOnlyYZ"];
                e.MasterDataSet["txtZDWPIDList"] = dicBJFL["ZDWPIDList"];
                e.MasterDataSet["txtPFYZID"] = dicBJFL["PFYZ"];
                e.MasterDataSet["txtBZPFYZID"] = dicBJFL["BZPFYZ"];
                e.MasterDataSet["txtBTYZ"] = dicBJFL["BTYZ"];
                e.MasterDataSet["txtXSJEYZ"] = dicBJFL["XSJEYZ"];
                e.MasterDataSet["txtTZJGBBJ"] = bjFLXX.XLXSBJFL_TZJGBBJ;
                e.MasterDataSet["txtTZBJDHQLJ"] = bjFLXX.XLXSBJFL_TZBJDHQLJ;
            }
            // This must again follow the fill-in block, because it reads the fields that block may
            // set.
            InitGrid(e.MasterDataSet["cbxBJFLID"].Trim(), DecimalPlaces, e.MasterDataSet["txtBJDYZ"].Trim(), e.MasterDataSet["txtYZWPIDList"].Trim(), e.MasterDataSet["txtTZJGBBJ"].Trim(),
                e.MasterDataSet["txtTZBJDHQLJ"].Trim(), e.MasterDataSet["txtReadOnlyYZ"].Trim(), e.MasterDataSet["txtZDWPIDList"].Trim(), e.MasterDataSet["txtPFYZID"].Trim(), strRYIDList);

            // The copy's XLXSBJDMX_XH, OLD_XLXSBJDMX_XH and XLXSBJDMX_XSSX are all given "0" here.
            e.ResultPairs.Add("XLXSBJDMX_XH", "0");
            e.ResultPairs.Add("OLD_XLXSBJDMX_XH", "0");
            e.ResultPairs.Add("XLXSBJDMX_XSSX", "0");
            // XLXSBJDMX_BJCPSD is set to "N" for the copied row.
            e.ResultPairs.Add("XLXSBJDMX_BJCPSD", "N");
            //设置创建人和创建时间
            e.ResultPairs.Add("XLXSBJDMX_WHR", CurSession.UserName.Trim());
            e.ResultPairs.Add("XLXSBJDMX_WHRID", CurSession.UserId.Trim());
            // The maintainer fields record the user who made the copy and the time of copying.
            e.ResultPairs.Add("XLXSBJDMX_WHSJ", DateTime.Now.ToString().Trim());
        }
    }
}

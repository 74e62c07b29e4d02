/*
 * Fills the drop-down lists of the detail grid on a cable sales quote page, one list per call,
 * chosen by the event's field name. Every call first makes sure the quote-factor fields in the
 * master dataset are loaded, writing them back the first time, and then rebuilds the grid through
 * InitGrid. It then reads the category flag XLXSBJFL_JJZJGBXH once from the DBERP database before
 * any branch runs. The branches for XLXHID, XLGGID and XLBZMS each build the same comma-separated
 * price-list id list from the master fields and the quote date, and use it to limit their queries.
 * GetNum splits a spec id on '×', '*' and '+' and returns one numeric part of it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW.N_VIEWS;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.N_UTILS;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.N_CONTROL;
using BraraRia.N_PUBLIC.N_UTILS;
using System.Data.Sql;
using System.Linq;
using System.Web.UI;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {

        /// <summary>
        /// Runs for whichever column requested a list. The factor loading, the InitGrid call and
        /// the JJZJGBXH query run on every call, even when the field matches none of the branches
        /// below, and in that case nothing is added to e.DropDownItems.
        /// </summary>
        protected void grdXLBJDMX_GetDropListColumnItems(object sender, GetDropListColumnItemsEventArgs e)
        {
            #region 报价单因子及表格初始化
            // bJFLXX is read for the category in cbxBJFLID and is used all through this method:
            // XLXHABJCSDP picks the model ordering, BJCPFZJS picks which source table is queried
            // first, and the two TZ fields are written below.
            ComponentCategoryInfo bJFLXX = XLBJDUtils.GetBJFLXX(e.MasterDataSet["cbxBJFLID"].Trim());
            // Each page flag counts as true only when its value is exactly "Y". The result is only
            // passed on to InitGrid.
            var strShowMyList = XLBJDUtils.GetHidJSLMList(e.MasterDataSet["cbxBJFLID"].Trim(), IsXJY.Value.Equals("Y"), IsSJY.Value.Equals("Y"), IsHJY.Value.Equals("Y"));
            Dictionary<string, string> dicRes;
            // The factor fields are loaded only while txtBJDYZ is empty. After they are written
            // back into the master dataset, later calls reuse them. Changing cbxBJFLID alone does
            // not reload them while txtBJDYZ still holds a value.
            if (e.MasterDataSet["txtBJDYZ"].Trim().Equals(""))
            {
                // Every key read below must be present in dicRes, because the dictionary indexer
                // throws KeyNotFoundException for a missing key.
                dicRes = XLBJDUtils.GetBJDYZ(e.MasterDataSet["cbxBJFLID"].Trim());

                // These values are written into e.MasterDataSet so that the InitGrid call below
                // can read the freshly loaded values through the same keys it uses on later calls.
                e.MasterDataSet["txtBJDYZ"] = dicRes["BJDYZ"];
                e.MasterDataSet["txtTJYSList"] = dicRes["TJYSList"];
                e.MasterDataSet["txtYZWPIDList"] = dicRes["YZWPIDList"];
                e.MasterDataSet["txtReadOnlyYZ"] = dicRes["ReadOnlyYZ"];
                e.MasterDataSet["txtZDWPIDList"] = dicRes["ZDWPIDList"];
                e.MasterDataSet["txtPFYZID"] = dicRes["PFYZ"];
                e.MasterDataSet["txtBZPFYZID"] = dicRes["BZPFYZ"];
                e.MasterDataSet["txtBTYZ"] = dicRes["BTYZ"];
                e.MasterDataSet["txtXSJEYZ"] = dicRes["XSJEYZ"];
                // Unlike the other factor fields, the two TZ values come from the category record
                // and not from dicRes.
                e.MasterDataSet["txtTZJGBBJ"] = bJFLXX.XLXSBJFL_TZJGBBJ;
                e.MasterDataSet["txtTZBJDHQLJ"] = bJFLXX.XLXSBJFL_TZBJDHQLJ;

            }
            // InitGrid always receives the values now stored in the master dataset, whether they
            // were loaded just now or on an earlier call. This keeps the grid setup in step with
            // the cached factors.
            InitGrid(e.MasterDataSet["cbxBJFLID"].Trim(), DecimalPlaces, e.MasterDataSet["txtBJDYZ"].Trim(), e.MasterDataSet["txtYZWPIDList"].Trim(), e.MasterDataSet["txtTZJGBBJ"].Trim(), e.MasterDataSet["txtTZBJDHQLJ"].Trim(), e.MasterDataSet["txtReadOnlyYZ"].Trim(), e.MasterDataSet["txtZDWPIDList"].Trim(), e.MasterDataSet["txtPFYZID"].Trim(), strShowMyList);
            #endregion

            // One DBERP handle serves every query in this call.
            TDatabase _mydatabase = TContextDatabases.GetDatabase("DBERP");

            // A value of "Y" makes the model list sort by how often each model has been used in
            // quote details. Any other value sorts by model id alone.
            string sSortByUsage = bJFLXX.XLXSBJFL_XHABJCSDP;
            SqlBuilder _bjflsql = new SqlBuilder(_mydatabase);
            _bjflsql.Clear();
            // This is only an existence test. A returned row means this category has
            // XLXSBJFL_JJZJGBXH set to 'Y'.
            _bjflsql.Add(" select 1 from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID and XLXSBJFL_JJZJGBXH='Y' ");
            _bjflsql.ParamByName("pBJFLID").Value = e.MasterDataSet["cbxBJFLID"].Trim();
            DataSet _bjfldataset = _mydatabase.OpenDataSet(_bjflsql);
            // The test treats a null dataset, a dataset with no table, or a table with no rows as
            // "flag not set".
            bool bOnlyPriceListModels = _bjfldataset != null && _bjfldataset.Tables.Count > 0 && _bjfldataset.Tables[0].Rows.Count > 0;

            #region 型号ID下拉框
            // Builds the model-id list. Nothing is added when ConsumptionFeeInput is "Y".
            if (e.EventFieldName == "XLXSBJDMX_XLXHID")
            {
                
                // The quote configuration is read by a fixed id. The model list is filled only
                // when its ConsumptionFeeInput is not "Y".
                BidFormConfig XLXSBJPZXX = XLBJDUtils.GetQuotationConfig(100860000);
                if (!XLXSBJPZXX.ConsumptionFeeInput.Equals("Y"))
                {
                    SqlBuilder _mysql = new SqlBuilder(_mydatabase);
                    _mysql.Clear();
                    // The full, non-disabled model list is used when IsJGEJGB returns true for
                    // cbxJGBID or when the category flag is off. Otherwise only models that appear
                    // in the price-list details for the collected ids are offered.
                    if (XLBJDUtils.IsJGEJGB(e.MasterDataSet["cbxJGBID"].Trim()) || !bOnlyPriceListModels)
                    {
                        if (sSortByUsage.Equals("Y"))
                        {
                            // The left join counts how often each model occurs in XLXSBJDMX.
                            // Unused models get a count of 0 through isnull. Example: A with 5
                            // uses, B with 0 and C with 5 sort as A, C, B, with ties ordered by
                            // id.
                            _mysql.Add(" select XLXHB_XLXHID as XLXHID from XLXHB ");
                            _mysql.Add("           left join ");
                            _mysql.Add("           (select XLXSBJDMX_XLXHID as XLXHID,count(*) as CNT ");
                            _mysql.Add("               from XLXSBJDMX where 1=1 ");
                            _mysql.Add("               group by XLXSBJDMX_XLXHID ");
                            _mysql.Add("           ) a on a.XLXHID=XLXHB_XLXHID ");
                            // Models with XLXHB_TYBZ set to 'Y' are left out. A null flag is
                            // treated as 'N', so those models are kept.
                            _mysql.Add("   where isnull(XLXHB_TYBZ,'N')<>'Y' ");
                            _mysql.Add("   order by isnull(a.CNT,0) desc,XLXHB_XLXHID ");
                        }
                        else
                        {
                            _mysql.Add(" select XLXHB_XLXHID as XLXHID from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by XLXHB_XLXHID ");
                        }
                    }
                    else
                    {
                        // The id list is cbxJGBID, then txtJGCIDS, then the GetJGFID ids for the
                        // quote date. Example: "P1" and "" give "P1," and TrimEnd turns it into
                        // "P1". With jgfids "F1,F2" the list becomes "P1,F1,F2". TrimEnd only
                        // strips trailing commas, so an empty cbxJGBID with "C1" stays ",C1".
                        string jgfids = XLBJDUtils.GetJGFID(e.MasterDataSet["datBJRQ"].Trim());
                        string logjgbids = string.Empty;
                        logjgbids = e.MasterDataSet["cbxJGBID"].Trim() + "," + e.MasterDataSet["txtJGCIDS"].Trim();
                        logjgbids = logjgbids.TrimEnd(',');
                        if (!jgfids.Equals(""))
                        {
                            if (!logjgbids.Equals(""))
                                logjgbids = logjgbids + "," + jgfids;
                            else
                                logjgbids = jgfids;
                        }

                        if (sSortByUsage.Equals("Y"))
                        {
                            _mysql.Add(" select XLXHB_XLXHID as XLXHID from XLXHB ");
                            _mysql.Add("           left join ");
                            _mysql.Add("           (select XLXSBJDMX_XLXHID as XLXHID,count(*) as CNT ");
                            _mysql.Add("               from XLXSBJDMX where 1=1 ");
                            _mysql.Add("               group by XLXSBJDMX_XLXHID ");
                            _mysql.Add("           ) a on a.XLXHID=XLXHB_XLXHID ");
                            // GetWhereEqual builds the XLXSJGBMX_JGBID condition from the id list.
                            // The distinct subquery joins a model at most once, even when it
                            // appears in several of the listed price lists, so no model id is
                            // repeated.
                            _mysql.Add(" left join (select distinct XLXSJGBMX_XLXHID from XLXSJGBMX where 1=1 and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", logjgbids));
                            _mysql.Add(" )JGB on XLXSJGBMX_XLXHID=XLXHB_XLXHID");
                            _mysql.Add("   where isnull(XLXHB_TYBZ,'N')<>'Y' ");
                            // A model with no row in the listed price lists gets a null join
                            // column, which isnull turns into ' '. This test therefore removes it,
                            // so the left join acts as an inner join.
                            _mysql.Add("   and ISNULL(XLXSJGBMX_XLXHID,' ')<>' '");
                            _mysql.Add("   order by isnull(a.CNT,0) desc,XLXHB_XLXHID ");
                        }
                        else
                        {
                            _mysql.Add(" select XLXHB_XLXHID as XLXHID from XLXHB ");
                            _mysql.Add(" left join (select distinct XLXSJGBMX_XLXHID from XLXSJGBMX where 1=1 and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", logjgbids));
                            _mysql.Add(" )JGB on XLXSJGBMX_XLXHID=XLXHB_XLXHID");
                            _mysql.Add("   where isnull(XLXHB_TYBZ,'N')<>'Y' ");
                            _mysql.Add("   and ISNULL(XLXSJGBMX_XLXHID,' ')<>' '");
                            _mysql.Add("   order by XLXHB_XLXHID ");
                        }
                    }
                    // Each item is built from the XLXHID alias alone, so the ListItem text and
                    // value are the same trimmed id.
                    DataSet _mydataset = _mydatabase.OpenDataSet(_mysql);
                    if (_mydataset.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < _mydataset.Tables[0].Rows.Count; i++)
                            e.DropDownItems.Add(new ListItem(_mydataset.Tables[0].Rows[i]["XLXHID"].ToString().Trim()));

                    }
                }
            }
            #endregion

            #region 规格ID下拉框
            // Builds the spec-id list for the model chosen in the current row. The price-list id
            // list is rebuilt here in the same way as in the model branch and the XLBZMS branch,
            // so a change to that rule has to be made in all three places.
            if (e.EventFieldName == "XLXSBJDMX_XLGGID")
            {
                string jgfids = XLBJDUtils.GetJGFID(e.MasterDataSet["datBJRQ"].Trim());
                string logjgbids = string.Empty;
                logjgbids = e.MasterDataSet["cbxJGBID"].Trim() + "," + e.MasterDataSet["txtJGCIDS"].Trim();
                logjgbids = logjgbids.TrimEnd(',');
                if (!jgfids.Equals(""))
                {
                    if (!logjgbids.Equals(""))
                        logjgbids = logjgbids + "," + jgfids;
                    else
                        logjgbids = jgfids;
                }

                // When BJCPFZJS is "1", XLXSCLQD is queried first and the price-list details are
                // the fallback. Any other value reverses the order. The order only matters when
                // both tables have rows for the model.
                if (bJFLXX.XLXSBJFL_BJCPFZJS.Equals("1"))
                {
                    SqlBuilder _mysql = new SqlBuilder(_mydatabase);
                    _mysql.Clear();
                    // Spec ids are mapped through XLXSBJXLGGTHB to XLGGIDCH and matched in XLGGB
                    // under the model's XLGGJDGZ, which defaults to '0'. XLGGB_XH is selected only
                    // so the list can be ordered by it.
                    _mysql.Add(" select distinct XLXSCLQD_XLGGID,XLGGB_XH from XLXSCLQD ");
                    _mysql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSCLQD_XLXHID ");
                    _mysql.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID ");
                    _mysql.Add(" left join XLGGB on XLGGB_XLGGID = XLXSBJXLGGTHB_XLGGIDCH  and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0')  ");
                    _mysql.Add(" where 1=1 ");
                    _mysql.Add("   and XLXSCLQD_XLXHID=:pXLXHID ");
                    // Only XLXSCLQD rows whose WPID is exactly 'ZZZZ' are counted.
                    _mysql.Add("   and XLXSCLQD_WPID='ZZZZ'");
                    _mysql.Add("   order by XLGGB_XH, XLXSCLQD_XLGGID ");
                    // The model id comes from the current row. An empty model id gives no rows
                    // from either query, so the list stays empty.
                    _mysql.ParamByName("pXLXHID").Value = e.RowData["XLXSBJDMX_XLXHID"].ToString().Trim();
                    DataSet _mydataset = _mydatabase.OpenDataSet(_mysql);
                    // The fallback runs only when the first query returned zero rows. The SQL text
                    // is rebuilt from scratch and pXLXHID is assigned again for the new text.
                    if (_mydataset.Tables[0].Rows.Count <= 0)
                    {
                        _mysql.Clear();
                        _mysql.Add(" select distinct XLXSJGBMX_XLGGID,XLGGB_XH from XLXSJGBMX  ");
                        _mysql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        // 价格表中的规格ID 字段肯能发生反转换
                        _mysql.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_GG1 on XLXSBJXLGGTHB_GG1.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                            // A spec id with no XLXSBJXLGGTHB mapping is compared as ' ' and so
                            // finds no XLGGB row. The spec still appears in the list, taken from
                            // XLXSJGBMX_XLGGID.
                            _mysql.Add(" left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_GG1.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0')  ");
                        _mysql.Add(" where 1=1 ");
                        _mysql.Add("   and XLXSJGBMX_XLXHID=:pXLXHID ");
                        _mysql.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", logjgbids));
                        _mysql.Add("   order by XLGGB_XH,XLXSJGBMX_XLGGID ");
                        _mysql.ParamByName("pXLXHID").Value = e.RowData["XLXSBJDMX_XLXHID"].ToString().Trim();
                        _mydataset = _mydatabase.OpenDataSet(_mysql);
                    }
                    // Only column 0, the spec id, becomes an item. Because DISTINCT covers both
                    // selected columns, a spec id that pairs with two different XLGGB_XH values
                    // would be listed twice.
                    if (_mydataset != null && _mydataset.Tables.Count > 0 && _mydataset.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < _mydataset.Tables[0].Rows.Count; i++)
                        {
                            e.DropDownItems.Add(_mydataset.Tables[0].Rows[i][0].ToString().Trim());
                        }
                    }
                }
                else
                {
                    // This mirrors the branch above with the sources swapped. The price-list
                    // details are read first, limited to the collected price-list ids.
                    SqlBuilder _mysql = new SqlBuilder(_mydatabase);
                    _mysql.Clear();
                    _mysql.Add(" select distinct XLXSJGBMX_XLGGID,XLGGB_XH from XLXSJGBMX ");
                    _mysql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                     _mysql.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_GG2 on XLXSBJXLGGTHB_GG2.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        _mysql.Add(" left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_GG2.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0')  ");
                    _mysql.Add(" where 1=1 ");
                    _mysql.Add("   and XLXSJGBMX_XLXHID=:pXLXHID ");
                    _mysql.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", logjgbids));
                    _mysql.Add("   order by XLGGB_XH,XLXSJGBMX_XLGGID ");
                    _mysql.ParamByName("pXLXHID").Value = e.RowData["XLXSBJDMX_XLXHID"].ToString().Trim();
                    DataSet _mydataset = _mydatabase.OpenDataSet(_mysql);
                    if (_mydataset.Tables[0].Rows.Count <= 0)
                    {
                        _mysql.Clear();
                        _mysql.Add(" select distinct XLXSCLQD_XLGGID,XLGGB_XH from XLXSCLQD  ");
                        _mysql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSCLQD_XLXHID ");
                        _mysql.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID ");
                        _mysql.Add(" left join XLGGB on XLGGB_XLGGID = XLXSBJXLGGTHB_XLGGIDCH  and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0')  ");
                        _mysql.Add(" where 1=1 ");
                        _mysql.Add("   and XLXSCLQD_XLXHID=:pXLXHID ");
                        _mysql.Add("   and XLXSCLQD_WPID='ZZZZ'");
                        _mysql.Add("   order by XLGGB_XH, XLXSCLQD_XLGGID ");
                        _mysql.ParamByName("pXLXHID").Value = e.RowData["XLXSBJDMX_XLXHID"].ToString().Trim();
                        _mydataset = _mydatabase.OpenDataSet(_mysql);
                    }
                    if (_mydataset != null && _mydataset.Tables.Count > 0 && _mydataset.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < _mydataset.Tables[0].Rows.Count; i++)
                        {
                            e.DropDownItems.Add(_mydataset.Tables[0].Rows[i][0].ToString().Trim());
                        }
                    }
                }
            }
            #endregion

            #region 组合产品目录下拉框
            // The catalogue list does not depend on the row. It is every XLXSCPML_CPMLMC whose
            // CPMLLX is 'Y', in whatever order the database returns.
            if (e.EventFieldName == "XLXSBJDMX_ZHCPMLMC")
            {
                SqlBuilder _mysql = new SqlBuilder(_mydatabase);
                _mysql.Clear();
                _mysql.Add("select XLXSCPML_CPMLMC from XLXSCPML where XLXSCPML_CPMLLX='Y' ");
                DataSet _mydataset = _mydatabase.OpenDataSet(_mysql);
                if (_mydataset != null && _mydataset.Tables.Count > 0 && _mydataset.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < _mydataset.Tables[0].Rows.Count; i++)
                    {
                        e.DropDownItems.Add(_mydataset.Tables[0].Rows[i][0].ToString().Trim());
                    }
                }
            }
            #endregion

            #region 工艺客户
            // Lists the GYKH values stored for the row's XLBZID.
            if (e.EventFieldName == "XLBZGYKHDZB_GYKH")
            {
                string xlbzid = e.RowData["XLXSBJDMX_XLBZID"].ToString().Trim();
                // The row value may be "id|text", and only the part before the first '|' is used.
                // Example: "B01|xyz" becomes "B01". A value without '|' is used whole.
                xlbzid = xlbzid.Split('|')[0].Trim();
                SqlBuilder _mysql = new SqlBuilder(_mydatabase);
                _mysql.Clear(); _mysql.Add("select XLBZGYKHDZB_GYKH from XLBZGYKHDZB where XLBZGYKHDZB_XLBZID=:pXLBZID");
                _mysql.ParamByName("pXLBZID").Value = xlbzid;

                DataSet _mydataset = _mydatabase.OpenDataSet(_mysql);
                if (_mydataset != null && _mydataset.Tables.Count > 0 && _mydataset.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < _mydataset.Tables[0].Rows.Count; i++)
                    {
                        e.DropDownItems.Add(_mydataset.Tables[0].Rows[i][0].ToString().Trim());
                    }
                }
            }
            #endregion

            #region 工艺说明
            // Builds the XLBZMS list. With a model and a spec it reads one source table, marks
            // descriptions tied to the model and spec with "(*)" or "(**)", and lists the rest
            // plain. Without both it lists every XLBZMS.
            if (e.EventFieldName == "XLBZ_XLBZMS")
            {
                string xlxhid = e.RowData["XLXSBJDMX_XLXHID"].ToString().Trim();
                string logxlggid = e.RowData["XLXSBJDMX_XLGGID"].ToString().Trim();
                string xlbzid = e.RowData["XLXSBJDMX_XLBZID"].ToString().Trim();
                xlbzid = xlbzid.Split('|')[0].Trim();
                // DYDJID uses the same "id|text" split. An empty result later skips the DYDJID
                // filtering entirely.
                string dx_dydjid = e.RowData["XLXSBJDMX_DYDJID"].ToString().Trim();
                dx_dydjid = dx_dydjid.Split('|')[0].Trim();

                string jgfids = XLBJDUtils.GetJGFID(e.MasterDataSet["datBJRQ"].Trim());

                string sSqlGYKeHu = string.Empty;
                string sKHID = string.Empty;
                // The customer id comes from txtKHID when that key exists, otherwise it is
                // resolved from txtKH through GetKHID. If neither key exists, an empty id is
                // passed to GetGYKHSQL.
                if (e.MasterDataSet.ContainsKey("txtKHID"))
                    sKHID = e.MasterDataSet["txtKHID"].Trim();
                else if (e.MasterDataSet.ContainsKey("txtKH"))
                    sKHID = GetKHID(e.MasterDataSet["txtKH"].Trim());

                // GetGYKHSQL returns an SQL fragment that is appended to WHERE clauses. When it is
                // empty, the default keeps only XLBZ rows whose DZSC is null or 'N'. As a result
                // the fragment is never empty afterwards, and every IsNullOrEmpty check below adds
                // it.
                sSqlGYKeHu = GetGYKHSQL(sKHID);
                if (string.IsNullOrEmpty(sSqlGYKeHu))
                    sSqlGYKeHu = " and isnull(XLBZ_DZSC,'N')='N' ";

                // This local records which table produced the final dataset: 1 means XLXSCLQD and
                // 2 means XLXSJGBMX. It is later reset to 0 and reused, with 3 as a marker.
                int XLXSBJFL_BJCPFZJS = 0;
                List<string> DYDJID_List = new List<string>();
                DYDJID_List.Clear();
                SqlBuilder _mysql = new SqlBuilder(_mydatabase);
                DataSet _mydataset;
                _mysql.Clear();
                // The source queries need both a model and a spec. If either is empty, the
                // else-branch lists the whole XLBZ table instead.
                if (!xlxhid.Equals("") && !logxlggid.Equals(""))
                {
                    string logjgbids = string.Empty;
                    logjgbids = e.MasterDataSet["cbxJGBID"].Trim() + "," + e.MasterDataSet["txtJGCIDS"].Trim();
                    logjgbids = logjgbids.TrimEnd(',');
                    if (!jgfids.Equals(""))
                    {
                        if (!logjgbids.Equals(""))
                            logjgbids = logjgbids + "," + jgfids;
                        else
                            logjgbids = jgfids;
                    }

                    if (bJFLXX.XLXSBJFL_BJCPFZJS.Equals("1"))
                    {
                        XLXSBJFL_BJCPFZJS = 1;
                        _mysql.Clear();
                        // The first half, with PX 0, lists descriptions tied to this model and
                        // spec in XLXSCLQD. The second half, with PX 1, lists every other XLBZ
                        // row. Ordering by PX puts the tied descriptions first.
                        _mysql.Add(" select  a.XLBZ_XLBZMS,a.PX from ");
                        _mysql.Add("   ( ");
                        _mysql.Add("       SELECT DISTINCT XLBZ_XLBZMS, ");
                        // Rows with DZSC 'Y' all take the highest XLBZ_PX among DZSC rows, so they
                        // sort together at that value instead of by their own PX.
                        _mysql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                        _mysql.Add("       0 as PX FROM XLXSCLQD");
                        _mysql.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSCLQD_XLBZID  ");
                        _mysql.Add("       left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID  ");
                        _mysql.Add("       WHERE 1=1 and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' ");
                        // The customer fragment is added to each half of the UNION separately,
                        // because each SELECT has its own WHERE. In the second half it follows the
                        // closing parenthesis of NOT EXISTS.
                        if (!string.IsNullOrEmpty(sSqlGYKeHu))
                            _mysql.Add(sSqlGYKeHu);
                        _mysql.Add("   UNION ALL ");
                        _mysql.Add("       SELECT XLBZ_XLBZMS, ");
                        _mysql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                        _mysql.Add("       1 as PX FROM XLBZ");
                        _mysql.Add("       WHERE 1=1 and not exists(select 1 from XLXSCLQD left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID where XLXSCLQD_XLBZID= XLBZ_XLBZID ");
                        _mysql.Add("        and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' ");
                        _mysql.Add("   ) ");
                        if (!string.IsNullOrEmpty(sSqlGYKeHu))
                            _mysql.Add(sSqlGYKeHu);
                        _mysql.Add("   ) a ");
                        _mysql.Add("   order by PX,a.XLBZ_PX,a.XLBZ_XLBZMS ");
                        _mysql.ParamByName("pXLXHID").Value = xlxhid;
                        // A '*' in the spec id is replaced with '×' before it is compared with
                        // XLGGIDCH. Example: "3*2.5" becomes "3×2.5".
                        _mysql.ParamByName("pXLGGID").Value = logxlggid.Replace('*', '×');
                        _mydataset = _mydatabase.OpenDataSet(_mysql);
                        // Column 1 is PX. Because PX 0 sorts first, a first row with PX 1 means
                        // XLXSCLQD has no tied description. The query is then repeated against the
                        // price-list details, and the source becomes 2.
                        if (_mydataset.Tables[0].Rows.Count > 0)
                        {
                            if (_mydataset.Tables[0].Rows[0][1].ToString().Trim().Equals("1"))
                            {
                                XLXSBJFL_BJCPFZJS = 2;
                                _mysql.Clear();
                                _mysql.Add(" select  a.XLBZ_XLBZMS,a.PX from   ");
                                _mysql.Add("   ( ");
                                _mysql.Add("       SELECT DISTINCT XLBZ_XLBZMS, ");
                                _mysql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                                _mysql.Add("       0 as PX FROM XLXSJGBMX ");
                                // Same shape as the XLXSCLQD query, but the ties come from
                                // XLXSJGBMX rows for the collected price-list ids, and there is no
                                // WPID filter.
                                _mysql.Add("       LEFT JOIN XLXSBJXLGGTHB XLXSBJXLGGTHB_MX1 on XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                                _mysql.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSJGBMX_XLBZID  ");
                                _mysql.Add("       WHERE 1=1 and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                                _mysql.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", logjgbids));
                                if (!string.IsNullOrEmpty(sSqlGYKeHu))
                                    _mysql.Add(sSqlGYKeHu);
                                _mysql.Add("   UNION ALL ");
                                _mysql.Add("       SELECT XLBZ_XLBZMS, ");
                                _mysql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                                _mysql.Add("       1 as PX FROM XLBZ ");
                                _mysql.Add("       WHERE 1=1 and not exists(select 1 from XLXSJGBMX ");
                                _mysql.Add("        left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX1N on XLXSBJXLGGTHB_MX1N.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                                _mysql.Add("        where XLXSJGBMX_XLBZID= XLBZ_XLBZID   ");
                                _mysql.Add("        and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX1N.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                                _mysql.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", logjgbids));
                                _mysql.Add("   ) ");
                                if (!string.IsNullOrEmpty(sSqlGYKeHu))
                                    _mysql.Add(sSqlGYKeHu);
                                _mysql.Add("   ) a ");
                                _mysql.Add("   order by PX,a.XLBZ_PX,a.XLBZ_XLBZMS ");
                                _mysql.ParamByName("pXLXHID").Value = xlxhid;
                                _mysql.ParamByName("pXLGGID").Value = logxlggid.Replace('*', '×');
                                _mydataset = _mydatabase.OpenDataSet(_mysql);
                            }
                        }
                    }
                    else
                    {
                        // The price-list details are tried first here, and XLXSCLQD is the
                        // fallback when the first row has PX 1.
                        XLXSBJFL_BJCPFZJS = 2;
                        _mysql.Clear();
                        _mysql.Add(" select  a.XLBZ_XLBZMS,a.PX from   ");
                        _mysql.Add("   ( ");
                        _mysql.Add("       SELECT DISTINCT XLBZ_XLBZMS, ");
                        _mysql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                        _mysql.Add("       0 as PX FROM XLXSJGBMX ");
                        _mysql.Add("       LEFT JOIN XLXSBJXLGGTHB XLXSBJXLGGTHB_MX2 on XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        _mysql.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSJGBMX_XLBZID  ");
                        _mysql.Add("       WHERE 1=1 and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                        _mysql.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", logjgbids));
                        if (!string.IsNullOrEmpty(sSqlGYKeHu))
                            _mysql.Add(sSqlGYKeHu);
                        _mysql.Add("   UNION ALL ");
                        _mysql.Add("       SELECT XLBZ_XLBZMS,");
                        _mysql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                        _mysql.Add("       1 as PX FROM XLBZ ");
                        _mysql.Add("       WHERE 1=1 and not exists(select 1 from XLXSJGBMX ");
                        _mysql.Add("        left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX2N on XLXSBJXLGGTHB_MX2N.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        _mysql.Add("        where XLXSJGBMX_XLBZID= XLBZ_XLBZID   ");
                        _mysql.Add("        and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX2N.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                        _mysql.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", logjgbids));
                        _mysql.Add("   ) ");
                        if (!string.IsNullOrEmpty(sSqlGYKeHu))
                            _mysql.Add(sSqlGYKeHu);
                        _mysql.Add("   ) a ");
                        _mysql.Add("   order by PX,a.XLBZ_PX,a.XLBZ_XLBZMS ");
                        _mysql.ParamByName("pXLXHID").Value = xlxhid;
                        _mysql.ParamByName("pXLGGID").Value = logxlggid.Replace('*', '×');
                        _mydataset = _mydatabase.OpenDataSet(_mysql);
                        if (_mydataset.Tables[0].Rows.Count > 0)
                        {
                            // As above, a first row with PX 1 means no tied description was found.
                            // The query switches to XLXSCLQD, and the source becomes 1.
                            if (_mydataset.Tables[0].Rows[0][1].ToString().Trim().Equals("1"))
                            {
                                XLXSBJFL_BJCPFZJS = 1;
                                _mysql.Clear();
                                _mysql.Add(" select  a.XLBZ_XLBZMS,a.PX from ");
                                _mysql.Add("   ( ");
                                _mysql.Add("       SELECT DISTINCT XLBZ_XLBZMS, ");
                                _mysql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                                _mysql.Add("       0 as PX FROM XLXSCLQD");
                                _mysql.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSCLQD_XLBZID  ");
                                _mysql.Add("       left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID ");
                                _mysql.Add("       WHERE 1=1 and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' ");
                                if (!string.IsNullOrEmpty(sSqlGYKeHu))
                                    _mysql.Add(sSqlGYKeHu);
                                _mysql.Add("   UNION ALL ");
                                _mysql.Add("       SELECT XLBZ_XLBZMS, ");
                                _mysql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                                _mysql.Add("       1 as PX FROM XLBZ");
                                _mysql.Add("       WHERE 1=1 and not exists(select 1 from XLXSCLQD left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID where XLXSCLQD_XLBZID= XLBZ_XLBZID ");
                                _mysql.Add("        and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' ");
                                _mysql.Add("   ) ");
                                if (!string.IsNullOrEmpty(sSqlGYKeHu))
                                    _mysql.Add(sSqlGYKeHu);
                                _mysql.Add("   ) a ");
                                _mysql.Add("   order by PX,a.XLBZ_PX,a.XLBZ_XLBZMS ");
                                _mysql.ParamByName("pXLXHID").Value = xlxhid;
                                _mysql.ParamByName("pXLGGID").Value = logxlggid.Replace('*', '×');
                                _mydataset = _mydatabase.OpenDataSet(_mysql);
                            }
                        }
                    }
                    // The list is emptied before filling, so only this branch's items are shown.
                    e.DropDownItems.Clear();
                    if (_mydataset.Tables[0].Rows.Count > 0)
                    {
                        // When CheckModule passes for this id, a blank first entry is added so
                        // that no description has to be chosen.
                        if (this.CheckModule("102579008"))
                        {
                            e.DropDownItems.Add("");
                        }
                        // The DYDJID values are read from the same table that produced the
                        // dataset, using its column name. They are read only when the row has a
                        // DYDJID.
                        if (!dx_dydjid.Equals(""))
                        {
                            if (1 == XLXSBJFL_BJCPFZJS)
                            {
                                DYDJID_List = GetBJCPValue_XLXSCLQDorXLXSJGBMX(xlxhid, logxlggid, dx_dydjid, logjgbids, "XLXSCLQD_DYDJID");
                            }
                            else if (2 == XLXSBJFL_BJCPFZJS)
                            {
                                DYDJID_List = GetBJCPValue_XLXSCLQDorXLXSJGBMX(xlxhid, logxlggid, dx_dydjid, logjgbids, "XLXSJGBMX_DYDJID");
                            }
                        }
                        // The source is no longer needed, so the variable is reset and reused: 3
                        // will mean "some tied description is missing from DYDJID_List".
                        XLXSBJFL_BJCPFZJS = 0;
                        // With no DYDJID values, tied descriptions get "(*)" and all others are
                        // listed plain.
                        if (DYDJID_List.Count == 0)
                        {

                            for (int i = 0; i < _mydataset.Tables[0].Rows.Count; i++)
                            {
                                if (_mydataset.Tables[0].Rows[i][1].ToString().Trim().Equals("0"))
                                {
                                    e.DropDownItems.Add(_mydataset.Tables[0].Rows[i][0].ToString().Trim() + "(*)");
                                }
                                else
                                {
                                    e.DropDownItems.Add(_mydataset.Tables[0].Rows[i][0].ToString().Trim());
                                }
                            }
                        }
                        else
                        {
                            // The scan stops at the first tied description (PX 0) that is not in
                            // DYDJID_List. Untied rows are never checked.
                            for (int i = 0; i < _mydataset.Tables[0].Rows.Count; i++)
                            {
                                if (_mydataset.Tables[0].Rows[i][1].ToString().Trim().Equals("0"))
                                {
                                    if (!DYDJID_List.Contains(_mydataset.Tables[0].Rows[i][0].ToString().Trim()))
                                    {
                                        XLXSBJFL_BJCPFZJS = 3;
                                        break;
                                    }
                                }
                            }
                            // Two passes. The first lists tied descriptions found in DYDJID_List
                            // with "(**)". The second lists the remaining tied ones with "(*)" and
                            // the untied ones plain. Example: tied A and B, list holding only A,
                            // untied C gives "A(**)", "B(*)", "C".
                            if (XLXSBJFL_BJCPFZJS == 3)
                            {
                                for (int i = 0; i < _mydataset.Tables[0].Rows.Count; i++)
                                {
                                    if (_mydataset.Tables[0].Rows[i][1].ToString().Trim().Equals("0"))
                                    {
                                        if (DYDJID_List.Contains(_mydataset.Tables[0].Rows[i][0].ToString().Trim()))
                                        {
                                            e.DropDownItems.Add(_mydataset.Tables[0].Rows[i][0].ToString().Trim() + "(**)");
                                        }
                                    }
                                }
                                for (int i = 0; i < _mydataset.Tables[0].Rows.Count; i++)
                                {
                                    if (_mydataset.Tables[0].Rows[i][1].ToString().Trim().Equals("0"))
                                    {
                                        if (DYDJID_List.Contains(_mydataset.Tables[0].Rows[i][0].ToString().Trim()))
                                        { }
                                        else
                                            e.DropDownItems.Add(_mydataset.Tables[0].Rows[i][0].ToString().Trim() + "(*)");
                                    }
                                    else
                                    {
                                        e.DropDownItems.Add(_mydataset.Tables[0].Rows[i][0].ToString().Trim());
                                    }
                                }
                            }
                            else
                            {
                                // Every tied description is in DYDJID_List, so no "(**)" is shown
                                // and the marking is the same as when there is no list.
                                for (int i = 0; i < _mydataset.Tables[0].Rows.Count; i++)
                                {

                                    if (_mydataset.Tables[0].Rows[i][1].ToString().Trim().Equals("0"))
                                    {
                                        e.DropDownItems.Add(_mydataset.Tables[0].Rows[i][0].ToString().Trim() + "(*)");
                                    }
                                    else
                                    {
                                        e.DropDownItems.Add(_mydataset.Tables[0].Rows[i][0].ToString().Trim());
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without both a model and a spec, every XLBZ row allowed by the customer
                    // fragment is listed without markers. The order is DZSC, then PX, then the
                    // text.
                    _mysql.Clear();
                    _mysql.Add(" select XLBZ_XLBZMS, ");
                    _mysql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX ");
                    _mysql.Add("   from XLBZ ");
                    _mysql.Add(" where 1=1 ");
                    if (!string.IsNullOrEmpty(sSqlGYKeHu))
                        _mysql.Add(sSqlGYKeHu);
                    _mysql.Add("  order by XLBZ_DZSC,XLBZ_PX,XLBZ_XLBZMS");

                    _mydataset = _mydatabase.OpenDataSet(_mysql);
                    e.DropDownItems.Clear();
                    if (_mydataset.Tables[0].Rows.Count > 0)
                    {
                        if (this.CheckModule("102579008"))
                        {
                            e.DropDownItems.Add("");
                        }
                        for (int i = 0; i < _mydataset.Tables[0].Rows.Count; i++)
                        {
                            e.DropDownItems.Add(_mydataset.Tables[0].Rows[i]["XLBZ_XLBZMS"].ToString().Trim());
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Splits sXLGGID on '×', '*' and '+' and converts the part at index pos. Example:
        /// "3×2.5+1×1.5" with pos 1 gives 2.5.
        /// </summary>
        private double GetNum(string sXLGGID, int pos)
        {
            // The catch turns a null sXLGGID, or a pos beyond the last part, into 0. Example:
            // "3×2.5" with pos 4 returns 0.
            try
            {
                return CMISproConvert.StrToFloat(sXLGGID.Split(new char[] { '×', '*', '+' })[pos].ToString(), 0);
            }
            catch
            {
                return 0;
            }
        }


    }

}

/*
 * Builds material cost spreadsheets for one cable sales quotation bill and provides a few lookups
 * for the quotation page. Both export paths load each bill line's numbered material slots (01 to
 * 80) into a dictionary keyed by model, spec, standard, voltage grade and display order. They then
 * price the slots, flatten them into a ten-column DataTable with a blank row after each group,
 * write it to a temporary xlsx through the NPOI helper and send a hidden-iframe script that
 * downloads it. ExportMaterialCostSheet reprices slots from market price tables and a template's
 * column map, while ExportMaterialCostByPrice uses the unit prices already stored on the bill's
 * cost rows. The other methods read the bill id and quote date from page controls, query DBERP,
 * open the XLBJD_BJSSWRInfo dialog or return a Y/N flag for one bill line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.MISPROAS;
using BraraRia.N_MODEL.Page;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// 获取物料行情含税价格列表
        /// </summary>
        /// <returns>物料ID，含税价格（RMB元/Kg）</returns>
        private Dictionary<String, Double> GetWLHQComDic()
        {
            Dictionary<String, Double> lclDic = new Dictionary<string, Double>();

            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlStr = new SqlBuilder(dbERP);

            sqlStr.Clear();
            // Keeps only rows whose price-table id is a single space and whose validity window
            // covers the quote date: the start is on or before it, and the end is either null
            // (open-ended) or on or after it. The one bound parameter is used in both comparisons.
            sqlStr.Add(@"select XLXSWLHQ_WLID,XLXSWLHQ_HSJG
                     from XLXSWLHQ 
                    where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_YXQS<=:pBJRQ and (XLXSWLHQ_YXQZ is null or XLXSWLHQ_YXQZ>=:pBJRQ)  ");
            // The quote date goes in as the trimmed text of datQuotationDate, so the date
            // comparison against the validity columns is left to the database.
            sqlStr.ParamByName("pBJRQ").Value=datQuotationDate.Text.Trim(); 
            DataSet DATDS = dbERP.OpenDataSet(sqlStr);

            for (int i = 0; i < DATDS.Tables[0].Rows.Count; i++)
            {
                String WLID = DATDS.Tables[0].Rows[i]["XLXSWLHQ_WLID"].ToString().Trim();
                Double WLJG = CMISproConvert.StrToFloat(DATDS.Tables[0].Rows[i]["XLXSWLHQ_HSJG"].ToString().Trim(), 0);
                // When several valid rows share a material id, the first one returned is kept and
                // the rest are ignored. The query has no ORDER BY, so which row wins depends on
                // the order the database returns.
                if (!lclDic.ContainsKey(WLID)) lclDic.Add(WLID, WLJG);
            }

            return lclDic;
        }

        /// <summary>
        /// 计算材料价格
        /// </summary>
        private void ExportMaterialCostSheet()
        {
            // Each row carries a template id and version plus the five key fields of a bill line.
            // qdlDic holds slots under the same five-part key that is rebuilt in the loop below,
            // which is how the two are matched.
            DataSet DATDS = GetCZBIDTable(this.txtBJDID.Text.Trim());

            Dictionary<String, String> lmmcDic = new Dictionary<string, string>();
            Dictionary<String, Dictionary<String, XLCLQDLEntity>> qdlDic = GetCLQDTable(this.txtBJDID.Text.Trim());

            // Three price sources are used: hqZZDic is looked up by quotation material id, and
            // hqWLDic and the date-filtered common list hqWLDicCom are looked up by the slot's
            // item id.
            Dictionary<String, Double> hqZZDic = GetCLHQDic();
            Dictionary<String, Double> hqWLDic = GetWLHQDic();
            Dictionary<String, Double> hqWLDicCom = GetWLHQComDic();

            // Remembers the previous row's template id and version so the column map is fetched
            // again only when that pair changes. This saves queries only when rows of the same
            // template arrive next to each other.
            String QDJGCZBID = "";
            String QDJGCZBBBID = "";
            for (int i = 0; i < DATDS.Tables[0].Rows.Count; i++)
            {
                String QDJGCZBID1 = DATDS.Tables[0].Rows[i]["XLXSCLQD_JGCZBID"].ToString().Trim();
                String QDJGCZBBBID1 = DATDS.Tables[0].Rows[i]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                String XLXHID = DATDS.Tables[0].Rows[i]["XLXSBJDMX_XLXHID"].ToString().Trim();
                String XLGGID = DATDS.Tables[0].Rows[i]["XLXSBJDMX_XLGGID"].ToString().Trim();
                String XLBZID = DATDS.Tables[0].Rows[i]["XLXSBJDMX_XLBZID"].ToString().Trim();
                String DYDJID = DATDS.Tables[0].Rows[i]["XLXSBJDMX_DYDJID"].ToString().Trim();
                String XSSX = DATDS.Tables[0].Rows[i]["XLXSBJDMX_XSSX"].ToString().Trim();

                // Key example: model M1, spec S1, standard B1, voltage V1 and display order 3 give
                // "M1|S1|B1|V1|3". The five values must be trimmed and ordered exactly as in
                // qdlDic or no slots are found.
                String QDSXKey = XLXHID + "|" + XLGGID + "|" + XLBZID + "|" + DYDJID + "|" + XSSX;

                if (!QDJGCZBID1.Equals(QDJGCZBID) || !QDJGCZBBBID1.Equals(QDJGCZBBBID))
                {
                    QDJGCZBID = QDJGCZBID1;
                    QDJGCZBBBID = QDJGCZBBBID1;

                    // Each map value has the form id|node|name, and the three parts are read back
                    // by position when a slot is priced.
                    lmmcDic = GetCZBLMTable(QDJGCZBID1, QDJGCZBBBID1);
                }

                // Lines without an entry in qdlDic are skipped. Only slot numbers present both on
                // the line and in the template map are priced; any other slot keeps the values it
                // already had.
                if (qdlDic.ContainsKey(QDSXKey))
                {
                    // Slot numbers are padded to two digits to match the map keys, e.g. 7 becomes
                    // "07".
                    for (int j = 1; j <= 80; j++)
                    {
                        String CLQDL = j.ToString().PadLeft(2, '0');
                        if (qdlDic[QDSXKey].ContainsKey(CLQDL) && lmmcDic.ContainsKey(CLQDL))
                        {
                            //材料名称
                            qdlDic[QDSXKey][CLQDL].LMMC = lmmcDic[CLQDL].Split('|')[2];
                            //行情节点
                            qdlDic[QDSXKey][CLQDL].BJHQ = lmmcDic[CLQDL].Split('|')[1];
                            //材料ID
                            qdlDic[QDSXKey][CLQDL].BJCLID = lmmcDic[CLQDL].Split('|')[0];
                            //材料价格
                            if (qdlDic[QDSXKey][CLQDL].BJHQ.Equals("2"))
                            {
                                if (hqWLDic.ContainsKey(qdlDic[QDSXKey][CLQDL].WLID))
                                {
                                    qdlDic[QDSXKey][CLQDL].CLJG = hqWLDic[qdlDic[QDSXKey][CLQDL].WLID];
                                }
                                else if (hqWLDicCom.ContainsKey(qdlDic[QDSXKey][CLQDL].WLID))
                                {
                                    qdlDic[QDSXKey][CLQDL].CLJG = hqWLDicCom[qdlDic[QDSXKey][CLQDL].WLID];
                                }
                                else
                                    qdlDic[QDSXKey][CLQDL].CLJG = 0;
                            }
                            else
                                qdlDic[QDSXKey][CLQDL].CLJG = hqZZDic.ContainsKey(qdlDic[QDSXKey][CLQDL].BJCLID) ? hqZZDic[qdlDic[QDSXKey][CLQDL].BJCLID] : 0;
                        }
                    }
                }
            }

            DataSet excelDS = new DataSet();
            DataTable excelDT = new DataTable();
            excelDT.TableName = "报价单行情材料成本";
            excelDT.Columns.Add("显示序号", typeof(Double));

            excelDT.Columns.Add("型号", typeof(String));
            excelDT.Columns.Add("规格", typeof(String));
            excelDT.Columns.Add("标准", typeof(String));
            excelDT.Columns.Add("电压等级", typeof(String));

            excelDT.Columns.Add("材料编码", typeof(String));
            excelDT.Columns.Add("材料名称", typeof(String));
            excelDT.Columns.Add("材料价格(元/Kg)", typeof(Double));
            excelDT.Columns.Add("材料用量", typeof(Double));
            excelDT.Columns.Add("材料成本", typeof(Double));

            // Flattens the priced slots into one output row per display order and material code,
            // merging repeats, with a blank row after each group that produced output.
            foreach (String mainKey in qdlDic.Keys)
            {
                String QDSXKey = mainKey;

                Boolean inertSpNUll = false;
                String XLXHID = QDSXKey.Split('|')[0];
                String XLGGID = QDSXKey.Split('|')[1];
                String XLBZID = QDSXKey.Split('|')[2];
                String DYDJID = QDSXKey.Split('|')[3];
                // The display order is parsed to Double so it fits the Double column and prints
                // without quotes in the Select filter.
                Double XSSX = CMISproConvert.StrToFloat(QDSXKey.Split('|')[4]);
                foreach (String subKey in qdlDic[mainKey].Keys)
                {
                    String CLBMID = qdlDic[mainKey][subKey].BJCLID;
                    String CLMC = qdlDic[mainKey][subKey].LMMC;
                    Double CLJG = qdlDic[mainKey][subKey].CLJG;
                    // Usage is quantity × (1 − loss%/100) × ratio, rounded to 6 places, e.g.
                    // quantity 120, loss 5 and ratio 1 give 114. Cost multiplies the unrounded
                    // product by the price and rounds once, e.g. price 60 gives 6840.
                    Double CLYL = NumberUtils.RoundX(qdlDic[mainKey][subKey].CLSL * (1 - qdlDic[mainKey][subKey].SHL / 100) * qdlDic[mainKey][subKey].CLJGBL, 6);
                    Double CLCB = NumberUtils.RoundX(qdlDic[mainKey][subKey].CLJG * qdlDic[mainKey][subKey].CLSL * (1 - qdlDic[mainKey][subKey].SHL / 100) * qdlDic[mainKey][subKey].CLJGBL, 6);

                    // A slot whose usage rounds to zero adds no row and does not count toward the
                    // group's separator row.
                    if (CLYL == 0) continue; 

                    // Finds an earlier row with the same display order and material code. The code
                    // is placed between single quotes in the filter text. The lookup ignores
                    // model, spec, standard and voltage, so any later entry with the same pair
                    // adds into that row.
                    DataRow[] result = excelDT.Select("显示序号=" + XSSX.ToString() + " and 材料编码='" + CLBMID + "'");
                    if (result.Length > 0)
                    {
                        result[0]["材料用量"] = CMISproConvert.StrToFloat(result[0]["材料用量"].ToString(), 0) + CLYL;
                        result[0]["材料成本"] = CMISproConvert.StrToFloat(result[0]["材料成本"].ToString(), 0) + CLCB;
                        // The price is recomputed as a weighted average, e.g. usage 114 and cost
                        // 6840 plus usage 50 and cost 4000 give 164 and 10840, so the price is
                        // 10840/164 = 66.097561.
                        result[0]["材料价格(元/Kg)"] = NumberUtils.RoundX(CMISproConvert.StrToFloat(result[0]["材料成本"].ToString(), 0) / CMISproConvert.StrToFloat(result[0]["材料用量"].ToString(), 0),6);
                    }
                    else
                    {
                        DataRow dataRow = excelDT.NewRow();
                        dataRow["显示序号"] = XSSX;
                        dataRow["型号"] = XLXHID;
                        dataRow["规格"] = XLGGID;
                        dataRow["标准"] = XLBZID;
                        dataRow["电压等级"] = DYDJID;
                        dataRow["材料编码"] = CLBMID;
                        dataRow["材料名称"] = CLMC;
                        dataRow["材料价格(元/Kg)"] = CLJG;
                        dataRow["材料用量"] = CLYL;
                        dataRow["材料成本"] = CLCB;

                        excelDT.Rows.Add(dataRow);
                    }

                    // Set only after a row has been added or merged, so groups whose slots all
                    // have zero usage get no separator.
                    inertSpNUll = true;
                }

                //每组之后通过空行隔开
                if (inertSpNUll)
                {
                    // A new row with every field null serves as the separator and is counted in
                    // the sheet like any data row.
                    DataRow dataRow = excelDT.NewRow();
                    excelDT.Rows.Add(dataRow);
                }
            }

            excelDS.Tables.Add(excelDT);

            NpoiSheetData sheetData = new NpoiSheetData();
            sheetData.ColumnStyle = new Dictionary<string, NpoiColumnStyle>();

            NpoiColumnStyle npoiColumnStyle = new NpoiColumnStyle();
            npoiColumnStyle.DataFormat = "0;-0;;@";
            sheetData.ColumnStyle.Add("A", npoiColumnStyle);

            npoiColumnStyle = new NpoiColumnStyle();
            npoiColumnStyle.DataFormat = "0.000;-0.000;;@";
            sheetData.ColumnStyle.Add("H", npoiColumnStyle);

            npoiColumnStyle = new NpoiColumnStyle();
            npoiColumnStyle.DataFormat = "0.000000;-0.000000;;@";
            sheetData.ColumnStyle.Add("I", npoiColumnStyle);

            npoiColumnStyle = new NpoiColumnStyle();
            npoiColumnStyle.DataFormat = "0.0000;-0.0000;;@";
            sheetData.ColumnStyle.Add("J", npoiColumnStyle);

            // Indexes 0, 7, 8 and 9 are the display order, price, usage and cost columns by
            // position in excelDT, and all four are registered as NpoiColumnType.String.
            sheetData.ColumnType = new Dictionary<string, NpoiColumnType>();
            String cell = "";
            cell = TExcelData.ColIndexToReference(0);
            sheetData.ColumnType.Add(cell, NpoiColumnType.String);

            cell = TExcelData.ColIndexToReference(7);
            sheetData.ColumnType.Add(cell, NpoiColumnType.String);

            cell = TExcelData.ColIndexToReference(8);
            sheetData.ColumnType.Add(cell, NpoiColumnType.String);

            cell = TExcelData.ColIndexToReference(9);
            sheetData.ColumnType.Add(cell, NpoiColumnType.String);

            // The user id plus a new GUID gives every export its own temporary file name, so
            // exports never share a file even when they run at the same time.
            String tempfilename = CurSession.UserId.Trim() + Guid.NewGuid().ToString() + "材料成本";

            string path = FileService.CombineTempPath(tempfilename + ".xlsx");
            string MMessage = string.Empty;
            // The helper reports problems through MMessage, and an empty message is treated as
            // success.
            TExcelData.CreateExcel_XLSX_NPOI(path, excelDS, true, null, sheetData, ref MMessage);
            if (MMessage.Equals(""))
            {
                FileInfo myFileInfo = new FileInfo(path);
                // The download URL starts at the application root and passes both the temporary
                // file's name and a download name made of tempfilename plus the file extension.
                String url = this.Page.ResolveClientUrl("~")+ "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" + myFileInfo.Name + "&FileName=" + tempfilename + myFileInfo.Extension;

                // The script adds a zero-size div holding a zero-size iframe whose src is the URL,
                // so the browser fetches the file while staying on the page.
                String scriptjlgl = "var JLDCDiv = document.createElement('div');"
                                     + "JLDCDiv.style.width=0;"
                                     + "JLDCDiv.style.height=0;"
                                     + "JLDCDiv.id = 'DivifrDownLoad'; "
                                     + "var ele=document.documentElement||document.body;"
                                     + "ele.appendChild(JLDCDiv);"
                                     + "var iJLDCfrm = document.createElement('iframe');"
                                     + "iJLDCfrm.id = 'iJLDCfrmDownLoad';"
                                     + "iJLDCfrm.src = '" + url + "';"
                                     + "iJLDCfrm.style.width = 0;"
                                     + "iJLDCfrm.style.height = 0; "
                                     + "JLDCDiv.appendChild(iJLDCfrm);";

                this.AjaxRunScript("OPENJLDC", scriptjlgl);
            }
            else
            {
                // On failure only the message is shown and no download script is sent.
                ShowMessage(MMessage);
            }
        }

        /// <summary>
        /// 报价单行情材料成本清单表
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <returns></returns>
        private DataSet GetCLCBTable(String sBJDID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlStr = new SqlBuilder(db);
            sqlStr.Clear();
            // Adds the five line-key fields and then, for each slot 01 to 80, its quantity, unit
            // price and material id columns, e.g. slot 5 adds XLXSBJDCLCB_CLSL05,
            // XLXSBJDCLCB_CLDJ05 and XLXSBJDCLCB_CLID05.
            sqlStr.Add(" select XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_XSSX ");
            for (int i = 1; i <= 80; i++)
            {
                String si = i.ToString().PadLeft(2, '0');
                sqlStr.Add(string.Format(",XLXSBJDCLCB_CLSL{0},XLXSBJDCLCB_CLDJ{0},XLXSBJDCLCB_CLID{0} ",si));
            }
            sqlStr.Add(" from XLXSBJDCLCB  ");
            // The left join keeps every cost row of the bill even when no detail line matches on
            // bill id and line number. Such rows have null key fields, which become empty parts of
            // the key because DBNull converts to an empty string.
            sqlStr.Add(" left join XLXSBJDMX on XLXSBJDMX_BJDID=XLXSBJDCLCB_BJDID and XLXSBJDMX_XH=XLXSBJDCLCB_XH  ");
            sqlStr.Add(" where XLXSBJDCLCB_BJDID=:pBJDID ");
            sqlStr.ParamByName("pBJDID").Value = sBJDID; 

            return db.OpenDataSet(sqlStr); 
        }


        /// <summary>
        /// 得到材料名称列表
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetCLMCDic()
        {
            Dictionary<string, string> lmmcDic = new Dictionary<string, string>();

            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlStr = new SqlBuilder(dbERP);

            sqlStr.Clear();
            // Loads every quotation material id with its name; when an id repeats, the first row
            // is kept.
            sqlStr.Add(@"select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC
                     from XLXSBJCL where 1=1 ");
            DataSet DATDS = dbERP.OpenDataSet(sqlStr);

            for (int i = 0; i < DATDS.Tables[0].Rows.Count; i++)
            {
                String BJCLID = DATDS.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim();
                String XLGDLY = DATDS.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim();
                if (!lmmcDic.ContainsKey(BJCLID)) lmmcDic.Add(BJCLID, XLGDLY);
            }

            return lmmcDic;
        }

        /// <summary>
        /// 得到材料清单明细的表
        /// </summary>
        /// <returns>Dictionary<XLXHID|XLGGID|XLBZID|DYDJID|XSSX,Dictionary<BM,XLCLQDLEntity>></returns>
        private Dictionary<String, Dictionary<String, XLCLQDLEntity>> GetCLQDTable()
        {
            DataSet DATDS = GetCLCBTable(this.txtBJDID.Text.Trim());
            Dictionary<String, String> CLMCDic = GetCLMCDic();


            Dictionary<String, Dictionary<String, XLCLQDLEntity>> CLQDDic = new Dictionary<string, Dictionary<string, XLCLQDLEntity>>();
            // Presizes the dictionary to the row count; with no rows the empty dictionary created
            // above is returned.
            int rowsCount = DATDS.Tables[0].Rows.Count;
            if (rowsCount > 0)
            {
                CLQDDic = new Dictionary<string, Dictionary<string, XLCLQDLEntity>>(rowsCount);
            }

            // Column positions are looked up once and reused for every row instead of searching by
            // name each time.
            int indexXLXSBJDMX_XLXHID = DATDS.Tables[0].Columns.IndexOf("XLXSBJDMX_XLXHID");
            int indexXLXSBJDMX_XLGGID = DATDS.Tables[0].Columns.IndexOf("XLXSBJDMX_XLGGID");
            int indexXLXSBJDMX_XLBZID = DATDS.Tables[0].Columns.IndexOf("XLXSBJDMX_XLBZID");
            int indexXLXSBJDMX_DYDJID = DATDS.Tables[0].Columns.IndexOf("XLXSBJDMX_DYDJID");
            int indexXLXSBJDMX_XSSX = DATDS.Tables[0].Columns.IndexOf("XLXSBJDMX_XSSX");

            StringBuilder QDSXKeyBuilder= new StringBuilder(100); 
            for (int i = 0; i < DATDS.Tables[0].Rows.Count; i++)
            {
                DataRow item = DATDS.Tables[0].Rows[i];

                // One StringBuilder is reused for all rows, and setting Length to 0 clears the
                // previous key.
                QDSXKeyBuilder.Length = 0;
                QDSXKeyBuilder.Append(item[indexXLXSBJDMX_XLXHID].ToString().Trim()).Append("|");
                QDSXKeyBuilder.Append(item[indexXLXSBJDMX_XLGGID].ToString().Trim()).Append("|");
                QDSXKeyBuilder.Append(item[indexXLXSBJDMX_XLBZID].ToString().Trim()).Append("|");
                QDSXKeyBuilder.Append(item[indexXLXSBJDMX_DYDJID].ToString().Trim()).Append("|");
                QDSXKeyBuilder.Append(item[indexXLXSBJDMX_XSSX].ToString().Trim());

                String QDSXKey = QDSXKeyBuilder.ToString();

                // Only the first row for a key builds its slots. Later rows with the same key are
                // skipped entirely rather than merged.
                if (!CLQDDic.ContainsKey(QDSXKey))
                {
                    Dictionary<String, XLCLQDLEntity> CLDic = new Dictionary<string, XLCLQDLEntity>(80);
                    for (int j = 1; j <= 80; j++)
                    {
                        String CLQDL = j.ToString().PadLeft(2, '0');
                        String field1 = "XLXSBJDCLCB_CLSL" + CLQDL;
                        String field2 = "XLXSBJDCLCB_CLDJ" + CLQDL;
                        String field3 = "XLXSBJDCLCB_CLID" + CLQDL;
                        Double CLSL = CMISproConvert.StrToFloat(item[field1].ToString().Trim(), 0);
                        // Only positive quantities become slots, so a zero or negative quantity
                        // leaves that slot out.
                        if (CLSL > 0)
                        {
                            // The material code is the part of the stored id before the first '|',
                            // or the whole value when it has no '|'.
                            String CLBMID = item[field3].ToString().Trim().Split('|')[0];
                            XLCLQDLEntity entity = new XLCLQDLEntity();

                            entity.CLQDL = CLQDL;
                            entity.CLSL = CLSL;
                            entity.CLJG = CMISproConvert.StrToFloat(item[field2].ToString().Trim(), 0);
                            // Loss 0 and ratio 1 make the later usage equal to the quantity
                            // rounded to 6 places.
                            entity.SHL = 0;
                            entity.CLJGBL = 1;
                            entity.BJCLID = CLBMID;

                            // The name stays unset when the material id is not in the name list.
                            if (CLMCDic.ContainsKey(CLBMID)) entity.LMMC = CLMCDic[CLBMID];

                            CLDic.Add(CLQDL, entity);
                        }
                    }
                    // Keys with no positive slot are dropped, so they add neither data rows nor a
                    // separator to the export.
                    if (CLDic.Count > 0) CLQDDic.Add(QDSXKey, CLDic);
                }
            }
            return CLQDDic;
        }

        /// <summary>
        /// 加工报价单行情材料成本（并不是导出的时候，再加工）
        /// </summary>
        private void ExportMaterialCostByPrice()
        {
            // These slots come from the bill's cost rows with their stored unit prices, and no
            // market price lookup is involved.
            Dictionary<String, Dictionary<String, XLCLQDLEntity>> qdlDic = GetCLQDTable();

            DataSet excelDS = new DataSet();
            DataTable excelDT = new DataTable();
            excelDT.TableName = "报价单行情材料成本";
            excelDT.Columns.Add("显示序号", typeof(Double));

            excelDT.Columns.Add("型号", typeof(String));
            excelDT.Columns.Add("规格", typeof(String));
            excelDT.Columns.Add("标准", typeof(String));
            excelDT.Columns.Add("电压等级", typeof(String));

            excelDT.Columns.Add("材料编码", typeof(String));
            excelDT.Columns.Add("材料名称", typeof(String));
            excelDT.Columns.Add("材料价格(元/Kg)", typeof(Double)); 
            excelDT.Columns.Add("材料用量", typeof(Double));
            excelDT.Columns.Add("材料成本", typeof(Double));

            // Maps "display order|material code" to its output row so a merge finds the row
            // without scanning the table. The stored DataRow is the same object held in excelDT,
            // so updating it changes the table.
            Dictionary<String, DataRow> dicMLRow = new Dictionary<string, DataRow>();

            foreach (String mainKey in qdlDic.Keys)
            {
                String QDSXKey = mainKey;

                Boolean inertSpNUll = false;
                String[] splitArr = QDSXKey.Split('|');
                String XLXHID = splitArr[0];
                String XLGGID = splitArr[1];
                String XLBZID = splitArr[2];
                String DYDJID = splitArr[3];
                Double XSSX = CMISproConvert.StrToFloat(splitArr[4], 0);
                foreach (String subKey in qdlDic[mainKey].Keys)
                {
                    XLCLQDLEntity entity = qdlDic[mainKey][subKey];

                    String CLBMID = entity.BJCLID;
                    String CLMC = entity.LMMC;
                    Double CLJG = entity.CLJG;
                    Double CLYL = NumberUtils.RoundX(entity.CLSL * (1 - entity.SHL / 100) * entity.CLJGBL, 6);

                    if (CLYL == 0) continue;

                    // Cost here is the rounded usage times the price, rounded again, e.g. 114 × 60
                    // = 6840.
                    Double CLCB = NumberUtils.RoundX(CLJG * CLYL, 6);

                    //用Dictionary代替datatable.select
                    String result_Key = String.Concat(XSSX.ToString(), "|", CLBMID);
                    if (dicMLRow.ContainsKey(result_Key))
                    {
                        DataRow result = dicMLRow[result_Key];
                        Double QYYL,QYCB;
                        QYYL = CMISproConvert.StrToFloat(result["材料用量"].ToString(), 0);
                        QYCB = CMISproConvert.StrToFloat(result["材料成本"].ToString(), 0);

                        
                        result["材料用量"] = QYYL + CLYL;
                        result["材料成本"] = QYCB + CLCB;
                        // The price becomes the combined cost divided by the combined usage, both
                        // taken from the sums just written.
                        result["材料价格(元/Kg)"] = NumberUtils.RoundX((QYCB + CLCB) / (QYYL + CLYL),6);
                    }
                    else
                    {
                        DataRow dataRow = excelDT.NewRow();
                        dataRow["显示序号"] = XSSX;
                        dataRow["型号"] = XLXHID;
                        dataRow["规格"] = XLGGID;
                        dataRow["标准"] = XLBZID;
                        dataRow["电压等级"] = DYDJID;
                        dataRow["材料编码"] = CLBMID;
                        dataRow["材料名称"] = CLMC;
                        dataRow["材料价格(元/Kg)"] = CLJG;
                        dataRow["材料用量"] = CLYL;
                        dataRow["材料成本"] = CLCB;

                        excelDT.Rows.Add(dataRow);
                        // Registers the new row so a later slot with the same display order and
                        // code merges into it.
                        dicMLRow.Add(result_Key, dataRow);
                    }

                    inertSpNUll = true;
                }

                //每组之后通过空行隔开
                if (inertSpNUll)
                {
                    DataRow dataRow = excelDT.NewRow();
                    excelDT.Rows.Add(dataRow);
                }
            }

            excelDS.Tables.Add(excelDT);

            NpoiSheetData sheetData = new NpoiSheetData();
            sheetData.ColumnStyle = new Dictionary<string, NpoiColumnStyle>();

            NpoiColumnStyle npoiColumnStyle = new NpoiColumnStyle();
            npoiColumnStyle.DataFormat = "0;-0;;@";
            sheetData.ColumnStyle.Add("A", npoiColumnStyle);

            npoiColumnStyle = new NpoiColumnStyle();
            npoiColumnStyle.DataFormat = "0.000;-0.000;;@";
            sheetData.ColumnStyle.Add("H", npoiColumnStyle);

            npoiColumnStyle = new NpoiColumnStyle();
            npoiColumnStyle.DataFormat = "0.000000;-0.000000;;@";
            sheetData.ColumnStyle.Add("I", npoiColumnStyle);

            npoiColumnStyle = new NpoiColumnStyle();
            npoiColumnStyle.DataFormat = "0.0000;-0.0000;;@";
            sheetData.ColumnStyle.Add("J", npoiColumnStyle);

            sheetData.ColumnType = new Dictionary<string, NpoiColumnType>();
            String cell = "";
            cell = TExcelData.ColIndexToReference(0);
            sheetData.ColumnType.Add(cell, NpoiColumnType.String);

            cell = TExcelData.ColIndexToReference(7);
            sheetData.ColumnType.Add(cell, NpoiColumnType.String);

            cell = TExcelData.ColIndexToReference(8);
            sheetData.ColumnType.Add(cell, NpoiColumnType.String);

            cell = TExcelData.ColIndexToReference(9);
            sheetData.ColumnType.Add(cell, NpoiColumnType.String);

            String tempfilename = CurSession.UserId.Trim() + Guid.NewGuid().ToString() + "材料成本";

            string path = FileService.CombineTempPath(tempfilename + ".xlsx");
            string MMessage = string.Empty;
            TExcelData.CreateExcel_XLSX_NPOI(path, excelDS, true, null, sheetData, ref MMessage);
            if (MMessage.Equals(""))
            {
                FileInfo myFileInfo = new FileInfo(path);
                String url = this.Page.ResolveClientUrl("~") + "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" + myFileInfo.Name + "&FileName=" + tempfilename + myFileInfo.Extension;

                String scriptjlgl = "var JLDCDiv = document.createElement('div');"
                                     + "JLDCDiv.style.width=0;"
                                     + "JLDCDiv.style.height=0;"
                                     + "JLDCDiv.id = 'DivifrDownLoad'; "
                                     + "var ele=document.documentElement||document.body;"
                                     + "ele.appendChild(JLDCDiv);"
                                     + "var iJLDCfrm = document.createElement('iframe');"
                                     + "iJLDCfrm.id = 'iJLDCfrmDownLoad';"
                                     + "iJLDCfrm.src = '" + url + "';"
                                     + "iJLDCfrm.style.width = 0;"
                                     + "iJLDCfrm.style.height = 0; "
                                     + "JLDCDiv.appendChild(iJLDCfrm);";

                this.AjaxRunScript("OPENJLDC", scriptjlgl);
            }
            else
            {
                ShowMessage(MMessage);
            }
        }

        private bool HasCLQD(String sXLXHID, String sXLGGID, String sXLBZID, String sDYDJID)
        {
            String dbname = "DBERP";
            // The four ids are placed into the SQL text with string.Format after their single
            // quotes are doubled, and the item id is fixed to 'ZZZZ'.
            String sql = @"select 1 from XLXSCLQD where XLXSCLQD_XLXHID='{0}' and XLXSCLQD_XLGGID='{1}' and XLXSCLQD_XLBZID='{2}' and XLXSCLQD_DYDJID='{3}' and XLXSCLQD_WPID='ZZZZ' ";
            // True when at least one matching row exists, otherwise false.
            if (CMISproDataBase.ExistsRecord(dbname, string.Format(sql, EscapeSqlValue(sXLXHID), EscapeSqlValue(sXLGGID), EscapeSqlValue(sXLBZID), EscapeSqlValue(sDYDJID)))) return true; else return false;
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside its quoted literal, e.g. O'B
        /// becomes O''B. A null value is returned as null.
        /// </summary>
        private static String EscapeSqlValue(String sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns the trimmed item id, name and spec joined by '|' when WL has the id, or only the
        /// trimmed id when it does not. Only the first row is used.
        /// </summary>
        private String GetWLXX(String sWLID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlStr = new SqlBuilder(db);
            sqlStr.Add("select WL_MC,WL_GG from WL where WL_WLID=:pWLID");
            sqlStr.ParamByName("pWLID").Value = sWLID.Trim();
            DataSet ds = db.OpenDataSet(sqlStr);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return sWLID.Trim() + "|" + ds.Tables[0].Rows[0]["WL_MC"].ToString().Trim() + "|" + ds.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
            }
            else
                return sWLID.Trim();
        }

        private void Round_TZBJ()
        {
            // Category settings come from the selected value of CategoryCombo. They are passed to
            // XLBJD_BJSSWRInfo.aspx together with the bill id and the client-side id of
            // btnRefresh1.
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());

            TPageParams myPP = new TPageParams();

            myPP.UrlPath = "XLBJD_BJSSWRInfo.aspx";
            myPP.AddString("BJDID", txtBJDID.Text.Trim());
            myPP.AddString("JCLLX", bjflxx.XLXSBJFL_BJJCLLX);
            myPP.AddString("LJJCLLX", bjflxx.XLXSBJFL_LJJCLLX);
            myPP.AddString("BJLJJCLLX", bjflxx.XLXSBJFL_BJLJJCLLX);
            myPP.AddString("CPBJMRXSWS", bjflxx.XLXSBJFL_CPBJMRXSWS);
            myPP.AddString("btnRefresh1", btnRefresh1.ClientID);
            OpenDialog(myPP); 
        }


        /// <summary>
        /// 判断报价单是否使用成品材料费用
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <param name="sXH"></param>
        /// <returns></returns>
        private String GetPrepaymentFlag(String sBJDID, String sXH)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlStr = new SqlBuilder(db);
            sqlStr.Clear();
            // CPMLID takes the catalog entry for the line's model and voltage, with a null voltage
            // matched as ' '. It falls back to the model's entry stored with voltage ' ', and
            // becomes ' ' when neither exists.
            sqlStr.Add(@" select XLXSBJD_BJFLID,case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end as CPMLID from XLXSBJDMX ");
            sqlStr.Add(@" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID ");
            sqlStr.Add(@" left join XLXSBJDQYFZB on XLXSBJDQYFZB_XZQHID = XLXSBJD_XZQHID ");
            sqlStr.Add(@" left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')");
            sqlStr.Add(@" left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' ' ");
            sqlStr.Add(@" where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH ");
            // Only lines whose region's calculation-method text contains 3 or 4 return a row; for
            // any other line the result is "N".
            sqlStr.Add(@" and (XLXSBJDQYFZB_YFJSFS like '%3%' or XLXSBJDQYFZB_YFJSFS like '%4%') ");
            sqlStr.ParamByName("pBJDID").Value = sBJDID;
            // The line number is bound as a number, so sXH must be numeric text.
            sqlStr.ParamByName("pXH").Value = CMISproConvert.StrToFloat(sXH);
            DataSet ds = db.OpenDataSet(sqlStr);
            // Only the first returned row is used.
            if (ds.Tables[0].Rows.Count > 0)
            {
                String sBJFLID = ds.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                String sCPMLID = ds.Tables[0].Rows[0]["CPMLID"].ToString().Trim();
                // The catalog id is placed into the SQL text after its quotes are doubled and must
                // appear in XLXSBJDQYFB4SY1 before any factor is checked.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDQYFB4SY1 where XLXSBJDQYFB4SY1_CPMLID = '{0}'", EscapeSqlValue(sCPMLID))))
                {
                    // The category's adjustment factors are read in display order, and the loop
                    // returns "Y" at the first one whose template id equals "100860071". If none
                    // matches, the method falls through to "N".
                    List<AdjustFactorInfo> zyzxxList = XLBJDUtils.GetBJFLYZOrderByXSXH(sBJFLID);
                    foreach (AdjustFactorInfo zyzxx in zyzxxList)
                    { 
                        if (zyzxx.XLXSTZYZ_TJMDID.Equals("100860071"))
                        { 
                            return "Y";                            
                        }
                    }
                }
            }
            return "N";
        }

    }
}

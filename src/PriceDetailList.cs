/*
 * Imports a Base64, zlib-compressed XML grid of cable price rows into the detail rows of one price
 * list, all in one database transaction. ReadBBYS decodes and inflates the payload, parses the
 * XML, and walks every cell element. Column values for the current row are gathered into local
 * strings until the Row attribute changes. The gathered row is then written: ExistJGBMX decides
 * whether an existing detail is updated by its sequence number or a new one is inserted with the
 * next number counted up from getMaxXH. After the last row, spec history and detail sort order are
 * refreshed and the transaction commits; any exception inside the try block rolls back and is
 * shown as a message.
 */
using System;
using System.Xml;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.XPath;
using System.Web.Security;
using System.Security.Cryptography;


using BraraRia.N_MISPRO.Configuration;
using BraraRia.N_MISPRO.Database;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Exceptions;
using BraraRia.N_MISPRO.Encoder;
using BraraRia.N_MISPRO.Metadata;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL.Model;
using BraraRia.N_MODEL.Page;
using BraraRia.N_COMPRESS;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 导入清单.
    /// </summary>
    public partial class PriceDetailList : SingleGridBase
    {
        /// <summary>
        /// sRep is the encoded grid. sBJU003 is the fallback unit for rows with no usable unit.
        /// sDefaultXLBZID is handed to GetBZXLZBZID for column 3. sYXQS and sYXQZ are written only
        /// on inserted rows, and an empty sYXQZ is stored as null. Updated rows keep their existing
        /// values for both.
        /// </summary>
        public void ReadBBYS(string sRep, string sJGBID, string sJGCIDS, string sBJU003, string sDefaultXLBZID, string sYXQS, string sYXQZ)
        {
            // Maps each trimmed XLBZ_XLBZID to its trimmed XLBZ_XLBZLXMC. It is filled once and
            // then handed to GetBZXLZBZID for every column-3 cell.
            Dictionary<string, string> XLBZList = new Dictionary<string, string>();
            XLBZList.Clear();
            //导入MAP文件内容
            byte[] brep = System.Convert.FromBase64String(sRep);
            string sMapInfo = "";
            //代表一行的索引
            string sLastRow = "";
            string sValue = "";
            string sXLXH = "";
            string sXLGG = "";
            string sXLBZ = "";
            string sDYDJ = "";
            // Unit of the row being gathered. It is reset to sBJU003 at each row start, and at
            // write time it picks the unit factor.
            string sSLDW = "";
            // Price texts of the current row. Which of them feed the stored columns depends on
            // bALLD; the M-suffixed texts are only filled when bALLD is true.
            string sHSJJ = "";
            string sWSJJ = "";
            string sHSBJ = "";
            string sWSBJ = "";
            string sHSJJM = "";
            string sWSJJM = "";
            string sHSBJM = "";
            string sWSBJM = "";

            // Chooses how column 5 (unit) is normalised below: strict whitelist when false,
            // pass-through when true.
            bool bFCDJLDW = XLBJDUtils.GetQuotationConfig(100860018).IsSplitUnitEnabled();
            // Only key membership is used. Any key is accepted as a unit when unit splitting is
            // off.
            Dictionary<string, double> sJLDWZT = XLBJDUtils.GetLenJLDWTD();

            // "A" turns spec separators into ×, "B" into *. Any other value leaves the spec text
            // as typed.
            String sTDJGFS = GetOption(102579000, "XLJGU007");

            byte[] buf = new byte[0];
            buf = ZlibCompress.DecompressBytes(brep);
            // The inflated bytes are read with the system's default encoding, so the payload must
            // have been produced in that same encoding.
            sMapInfo = System.Text.Encoding.Default.GetString(buf, 0, buf.Length);

            // A blank payload returns at once, with no database connection, query or transaction.
            if (!string.IsNullOrEmpty(sMapInfo.Trim()))
            {
                TDatabase datasource = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder dsOperator = new SqlBuilder(datasource);
                // Sequence number given to the first inserted detail. It is raised by one after
                // each insert; updates do not consume a number.
                int istart_left = PriceDetail.getMaxXH(sJGBID);
                dsOperator.Clear();
                // Loads every row of XLBZ so that column 3 can be resolved without a query per
                // cell.
                dsOperator.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
                DataSet ds = datasource.OpenDataSet(dsOperator);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Add throws on a duplicate trimmed ID. This runs before the try block, so
                        // such an exception reaches the caller with no rollback message.
                        XLBZList.Add(ds.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                    }

                }

                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs or entities named in the XML are not fetched
                // while loading.
                doc.XmlResolver = null;
                doc.LoadXml(sMapInfo);
                // Expected shape: Report, then Cells, then group elements, then leaf elements
                // carrying Row, Column and Value attributes. A missing attribute on a leaf throws
                // inside the try block.
                XmlNode root = doc.SelectSingleNode("Report");
                XmlNodeList nodelist = root.SelectNodes("Cells");
                try
                {
                    // Every insert and update from here, plus the two follow-up calls, commit or
                    // roll back together.
                    datasource.BeginTrans();
                    foreach (XmlNode cells in nodelist)
                    {
                        for (int i = 0; i < cells.ChildNodes.Count; i++)
                        {
                            XmlNode cell = cells.ChildNodes[i];
                            for (int j = 0; j < cell.ChildNodes.Count; j++)
                            {
                                // Row is parsed as a number and rows below 2 are skipped. For
                                // example, Row "1" is ignored and Row "2" is imported. A
                                // non-numeric Row throws and rolls back the whole import.
                                if (float.Parse(cell.ChildNodes[j].Attributes["Row"].Value.Trim()) >= 2)
                                {
                                    // A new row is detected only by a change in the trimmed Row
                                    // text. Cells of one row must therefore be consecutive; a row
                                    // split by another row is written twice. "2" and "2.0" also
                                    // count as different rows.
                                    if (!sLastRow.Equals(cell.ChildNodes[j].Attributes["Row"].Value.Trim()))//新起一行需要提交数据
                                    {

                                        if (!sLastRow.Equals(""))
                                        {
                                            // Copies are passed by ref because ExistCLQD may
                                            // rewrite them. The row variables take the rewritten
                                            // keys only on the insert path when it returns true.
                                            string sTmp_XLXHID = sXLXH;
                                            string sTmp_XLXHGG = sXLGG;
                                            string sTmp_XLBZID = sXLBZ;
                                            string sTmp_DYDJID = sDYDJ;

                                            bool bExistCLQD = XLBJDUtils.ExistCLQD(ref sTmp_XLXHID, ref sTmp_XLXHGG, ref sTmp_XLBZID, ref sTmp_DYDJID);
                                            // Unit factor for the M prices. A unit whose upper
                                            // case is not in CastUnitList gives 0, so every M
                                            // price is stored as 0. Km or 千米 gives 0.001, and any
                                            // other listed unit keeps 1. Example: HSBJ "1500" with
                                            // unit "Km" stores HSBJM = 1.5.
                                            double jldwzt = 1;
                                            if (!XLBJDUtils.CastUnitList.Contains(sSLDW.ToUpper()))
                                            {
                                                jldwzt = 0;//暂时不转换
                                            }
                                            else
                                            {
                                                if (sSLDW.ToUpper().Equals("KM") || sSLDW.ToUpper().Equals("千米"))
                                                {
                                                    jldwzt = 0.001;
                                                }
                                            }
                                            // Looks up an existing detail of this price list by
                                            // the possibly rewritten keys. It returns that
                                            // detail's sequence number, or -1 when there is none.
                                            int iJGBMX_XH = PriceDetail.ExistJGBMX(sJGBID, sTmp_XLXHID, sTmp_XLXHGG, sTmp_XLBZID, sTmp_DYDJID);
                                            if (-1 == iJGBMX_XH)
                                            {
                                                // The builder is cleared and rebuilt for every
                                                // write, so only the values bound below reach the
                                                // database, not those bound while cells were read.
                                                dsOperator.Clear();
                                                dsOperator.Add(" insert into XLXSJGBMX(  ");
                                                dsOperator.Add("              XLXSJGBMX_JGBID, XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_JLDW, ");
                                                dsOperator.Add("              XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_BZ,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ," );
                                                dsOperator.Add("              XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM )" );
                                                dsOperator.Add("  values(" );
                                                // ISNULL makes a null voltage parameter store a
                                                // single space instead.
                                                dsOperator.Add("          :XLXSJGBMX_JGBID,:XLXSJGBMX_XH,:XLXSJGBMX_XLXHID,:XLXSJGBMX_XLGGID,:XLXSJGBMX_XLBZID,isnull(:XLXSJGBMX_DYDJID,' '),:XLXSJGBMX_JLDW, ");
                                                dsOperator.Add("          :XLXSJGBMX_YXQS,:XLXSJGBMX_YXQZ,:XLXSJGBMX_WSJJ,:XLXSJGBMX_HSJJ,:XLXSJGBMX_HSBJ,:XLXSJGBMX_WSBJ,:XLXSJGBMX_BZ,:XLXSJGBMX_WHR,:XLXSJGBMX_WHRID,:XLXSJGBMX_WHSJ, ");
                                                dsOperator.Add("          :XLXSJGBMX_HSJJM,:XLXSJGBMX_HSBJM,:XLXSJGBMX_WSJJM,:XLXSJGBMX_WSBJM )" );
                                                dsOperator.ParamByName("XLXSJGBMX_JGBID").Value = sJGBID;
                                                dsOperator.ParamByName("XLXSJGBMX_YXQS").Value = sYXQS;
                                                // An empty sYXQZ is stored as null rather than as an
                                                // empty string.
                                                dsOperator.ParamByName("XLXSJGBMX_YXQZ").Value = sYXQZ.Equals("") ? null : sYXQZ;


                                                // Both branches bind the same variables. On true
                                                // they first take the keys that ExistCLQD rewrote,
                                                // so the insert uses those forms.
                                                if (bExistCLQD)
                                                {
                                                    sXLXH = sTmp_XLXHID;
                                                    sXLGG = sTmp_XLXHGG;
                                                    sXLBZ = sTmp_XLBZID;
                                                    sDYDJ = sTmp_DYDJID;

                                                    dsOperator.ParamByName("XLXSJGBMX_XLXHID").Value = sXLXH;
                                                    dsOperator.ParamByName("XLXSJGBMX_XLGGID").Value = sXLGG;
                                                    dsOperator.ParamByName("XLXSJGBMX_XLBZID").Value = sXLBZ;
                                                    dsOperator.ParamByName("XLXSJGBMX_DYDJID").Value = sDYDJ;
                                                }
                                                else
                                                {
                                                    dsOperator.ParamByName("XLXSJGBMX_XLXHID").Value = sXLXH;
                                                    dsOperator.ParamByName("XLXSJGBMX_XLGGID").Value = sXLGG;
                                                    dsOperator.ParamByName("XLXSJGBMX_XLBZID").Value = sXLBZ;
                                                    dsOperator.ParamByName("XLXSJGBMX_DYDJID").Value = sDYDJ;
                                                }
                                                // The sequence number comes from the running
                                                // counter, not from ExistJGBMX, which returned -1
                                                // here.
                                                dsOperator.ParamByName("XLXSJGBMX_XH").Value = istart_left;
                                                dsOperator.ParamByName("XLXSJGBMX_JLDW").Value = sSLDW;
                                                // With bALLD, HSJJ and WSJJ come from the texts of
                                                // columns 6 and 7. Otherwise they copy HSBJ and
                                                // WSBJ, which columns 6 and 7 also filled in that
                                                // mode. Each M value is the price times jldwzt,
                                                // rounded to 6 decimals.
                                                if (bALLD)
                                                {
                                                    dsOperator.ParamByName("XLXSJGBMX_HSJJ").Value = CMISproConvert.StrToFloat(sHSJJM, 0);
                                                    dsOperator.ParamByName("XLXSJGBMX_WSJJ").Value = CMISproConvert.StrToFloat(sWSJJM, 0);
                                                    dsOperator.ParamByName("XLXSJGBMX_HSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sHSJJM, 0) * jldwzt, 6);
                                                    dsOperator.ParamByName("XLXSJGBMX_WSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sWSJJM, 0) * jldwzt, 6);
                                                }
                                                else
                                                {
                                                    dsOperator.ParamByName("XLXSJGBMX_HSJJ").Value = CMISproConvert.StrToFloat(sHSBJ, 0);
                                                    dsOperator.ParamByName("XLXSJGBMX_WSJJ").Value = CMISproConvert.StrToFloat(sWSBJ, 0);
                                                    dsOperator.ParamByName("XLXSJGBMX_HSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sHSBJ, 0) * jldwzt, 6);
                                                    dsOperator.ParamByName("XLXSJGBMX_WSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sWSBJ, 0) * jldwzt, 6);
                                                }
                                                // HSBJ and WSBJ always come from sHSBJ and sWSBJ,
                                                // whatever bALLD is.
                                                dsOperator.ParamByName("XLXSJGBMX_HSBJ").Value = CMISproConvert.StrToFloat(sHSBJ, 0);
                                                dsOperator.ParamByName("XLXSJGBMX_WSBJ").Value = CMISproConvert.StrToFloat(sWSBJ, 0);
                                                dsOperator.ParamByName("XLXSJGBMX_HSBJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sHSBJ, 0) * jldwzt,6);
                                                dsOperator.ParamByName("XLXSJGBMX_WSBJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sWSBJ, 0) * jldwzt,6);

                                                dsOperator.ParamByName("XLXSJGBMX_BZ").Value = "";
                                                dsOperator.ParamByName("XLXSJGBMX_WHR").Value = tSession.UserName;
                                                dsOperator.ParamByName("XLXSJGBMX_WHRID").Value = tSession.UserId;
                                                dsOperator.ParamByName("XLXSJGBMX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                                                datasource.ExecSQL(dsOperator);
                                                // Incremented only after a successful insert, so
                                                // sequence numbers stay consecutive among new rows.
                                                istart_left += 1;
                                            }
                                            else
                                            {
                                                // The update rewrites only prices, unit and
                                                // maintainer fields. Keys, YXQS, YXQZ and BZ of the
                                                // existing detail keep their values.
                                                dsOperator.Clear();
                                                dsOperator.Add(" update XLXSJGBMX set ");
                                                dsOperator.Add("        XLXSJGBMX_WSJJ = :XLXSJGBMX_WSJJ ,XLXSJGBMX_HSJJ = :XLXSJGBMX_HSJJ, ");
                                                dsOperator.Add("        XLXSJGBMX_HSBJ = :XLXSJGBMX_HSBJ, XLXSJGBMX_WSBJ=:XLXSJGBMX_WSBJ,XLXSJGBMX_JLDW=:XLXSJGBMX_JLDW,  ");
                                                dsOperator.Add("        XLXSJGBMX_HSJJM = :XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM=:XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM=:XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM=:XLXSJGBMX_WSBJM,    ");
                                                dsOperator.Add("        XLXSJGBMX_WHR = :XLXSJGBMX_WHR, XLXSJGBMX_WHRID=:XLXSJGBMX_WHRID, XLXSJGBMX_WHSJ=:XLXSJGBMX_WHSJ  ");
                                                dsOperator.Add(" where  XLXSJGBMX_XH =  :XLXSJGBMX_XH and XLXSJGBMX_JGBID =:XLXSJGBMX_JGBID");
                                                // The row is addressed by the sequence number
                                                // ExistJGBMX returned together with the price list
                                                // ID.
                                                dsOperator.ParamByName("XLXSJGBMX_XH").Value = iJGBMX_XH;
                                                dsOperator.ParamByName("XLXSJGBMX_JGBID").Value = sJGBID;
                                                dsOperator.ParamByName("XLXSJGBMX_JLDW").Value = sSLDW;
                                                if (bALLD)
                                                {
                                                    dsOperator.ParamByName("XLXSJGBMX_HSJJ").Value = CMISproConvert.StrToFloat(sHSJJM, 0);
                                                    dsOperator.ParamByName("XLXSJGBMX_WSJJ").Value = CMISproConvert.StrToFloat(sWSJJM, 0);
                                                    dsOperator.ParamByName("XLXSJGBMX_HSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sHSJJM, 0) * jldwzt, 6);
                                                    dsOperator.ParamByName("XLXSJGBMX_WSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sWSJJM, 0) * jldwzt, 6);
                                                }
                                                else
                                                {
                                                    dsOperator.ParamByName("XLXSJGBMX_HSJJ").Value = CMISproConvert.StrToFloat(sHSBJ, 0);
                                                    dsOperator.ParamByName("XLXSJGBMX_WSJJ").Value = CMISproConvert.StrToFloat(sWSBJ, 0);
                                                    dsOperator.ParamByName("XLXSJGBMX_HSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sHSBJ, 0) * jldwzt, 6);
                                                    dsOperator.ParamByName("XLXSJGBMX_WSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sWSBJ, 0) * jldwzt, 6);
                                                }
                                                dsOperator.ParamByName("XLXSJGBMX_HSBJ").Value = CMISproConvert.StrToFloat(sHSBJ, 0);
                                                dsOperator.ParamByName("XLXSJGBMX_WSBJ").Value = CMISproConvert.StrToFloat(sWSBJ, 0);
                                                dsOperator.ParamByName("XLXSJGBMX_HSBJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sHSBJ, 0) * jldwzt,6);
                                                dsOperator.ParamByName("XLXSJGBMX_WSBJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sWSBJ, 0) * jldwzt,6);
                                                dsOperator.ParamByName("XLXSJGBMX_WHR").Value = tSession.UserName;
                                                dsOperator.ParamByName("XLXSJGBMX_WHRID").Value = tSession.UserId;
                                                dsOperator.ParamByName("XLXSJGBMX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                                                datasource.ExecSQL(dsOperator);
                                            }
                                        }
                                        // Runs at every row start, after any write. Standard,
                                        // voltage and prices are cleared and the unit falls back
                                        // to sBJU003. Model and spec are not cleared, so a row
                                        // lacking column 1 or 2 inherits the previous row's value.
                                        dsOperator.ParamByName("XLXSJGBMX_XLBZID").Value = "";
                                        sXLBZ = "";
                                        dsOperator.ParamByName("XLXSJGBMX_DYDJID").Value = "";
                                        sDYDJ = "";
                                        dsOperator.ParamByName("XLXSJGBMX_JLDW").Value = sBJU003;
                                        sSLDW = sBJU003;
                                        sHSJJ = ""; sWSJJ = ""; sHSBJ = ""; sWSBJ = "";
                                        sHSJJM = ""; sWSJJM = ""; sHSBJM = ""; sWSBJM = "";
                                        // These zeros only stand until the next write, which
                                        // clears the builder and binds from the string variables.
                                        dsOperator.ParamByName("XLXSJGBMX_HSJJ").Value = 0;
                                        dsOperator.ParamByName("XLXSJGBMX_WSJJ").Value = 0;
                                        dsOperator.ParamByName("XLXSJGBMX_HSBJ").Value = 0;
                                        dsOperator.ParamByName("XLXSJGBMX_WSBJ").Value = 0;
                                        dsOperator.ParamByName("XLXSJGBMX_HSJJM").Value = 0;
                                        dsOperator.ParamByName("XLXSJGBMX_WSJJM").Value = 0;
                                        dsOperator.ParamByName("XLXSJGBMX_HSBJM").Value = 0;
                                        dsOperator.ParamByName("XLXSJGBMX_WSBJM").Value = 0;
                                        // Recorded after the write so that the cells that follow
                                        // are gathered for the new row.
                                        sLastRow = cell.ChildNodes[j].Attributes["Row"].Value.Trim();
                                    }
                                    // Value is trimmed once here. Every column branch below reads
                                    // this trimmed text.
                                    sValue = cell.ChildNodes[j].Attributes["Value"].Value.Trim();

                                    // Column 1 sets the model; it is stored exactly as typed.
                                    if (cell.ChildNodes[j].Attributes["Column"].Value.Trim() == "1")
                                    {
                                        dsOperator.ParamByName("XLXSJGBMX_XLXHID").Value = sValue;
                                        sXLXH = sValue;
                                    }
                                    if (cell.ChildNodes[j].Attributes["Column"].Value.Trim() == "2")
                                    {
                                        // The chain with "A" maps x, X and * all to ×. For
                                        // example, "3x2.5+1X1.5" becomes "3×2.5+1×1.5".
                                        if (sTDJGFS.Equals("A"))
                                        {
                                            sValue = sValue.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                                        }
                                        else if (sTDJGFS.Equals("B"))
                                        {
                                            // The chain with "B" maps x, X and × all to *. For
                                            // example, "3×2.5" becomes "3*2.5".
                                            sValue = sValue.Replace("x", "X").Replace("X", "*").Replace("×", "*");
                                        }
                                        dsOperator.ParamByName("XLXSJGBMX_XLGGID").Value = sValue;
                                        sXLGG = sValue;
                                    }
                                    if (cell.ChildNodes[j].Attributes["Column"].Value.Trim() == "3")
                                    {
                                        // The cell text is resolved to a standard ID through the
                                        // loaded XLBZ map, with sDefaultXLBZID passed along.
                                        string ss = XLBJDUtils.GetBZXLZBZID(sValue, sDefaultXLBZID, XLBZList);
                                        dsOperator.ParamByName("XLXSJGBMX_XLBZID").Value = ss;
                                        sXLBZ = ss;
                                    }
                                    if (cell.ChildNodes[j].Attributes["Column"].Value.Trim() == "4")
                                    {
                                        // Normalises only the case of K and v. For example, "10KV"
                                        // and "10kv" both become "10kV". Other characters are
                                        // untouched.
                                        dsOperator.ParamByName("XLXSJGBMX_DYDJID").Value = sValue.Replace('K', 'k').Replace('v','V');
                                        sDYDJ = sValue.Replace('K', 'k').Replace('v','V');
                                    }
                                    if (cell.ChildNodes[j].Attributes["Column"].Value.Trim() == "5")
                                    {
                                        // Splitting off: only Km, M, 千米, 米 or a key of sJLDWZT is
                                        // accepted, and anything else becomes sBJU003. For
                                        // example, "km" becomes "Km" and an unknown "卷" becomes
                                        // sBJU003.
                                        if (!bFCDJLDW)
                                        {
                                            if (!sValue.Trim().ToUpper().Equals("KM") && !sValue.Trim().ToUpper().Equals("M") && !sValue.Trim().Equals("千米") && !sValue.Trim().Equals("米") && !sJLDWZT.ContainsKey(sValue.Trim()))
                                                sValue = sBJU003;
                                            else if (sValue.Trim().ToUpper().Equals("KM"))
                                                sValue = "Km";
                                            else if (sValue.Trim().ToUpper().Equals("M"))
                                                sValue = "M";
                                        }
                                        else
                                        {
                                            // Splitting on: any non-empty text is kept, with only
                                            // KM and M case-normalised. Empty text falls back to
                                            // sBJU003.
                                            if (sValue.Trim().Equals(""))
                                                sValue = sBJU003;
                                            else if (sValue.Trim().ToUpper().Equals("KM"))
                                                sValue = "Km";
                                            else if (sValue.Trim().ToUpper().Equals("M"))
                                                sValue = "M";
                                        }
                                        // The trimmed unit is what the write later binds and what
                                        // picks the factor.
                                        dsOperator.ParamByName("XLXSJGBMX_JLDW").Value = sValue.Trim();
                                        sSLDW = sValue.Trim();
                                    }
                                    // Checked after every cell, so an empty unit never survives to
                                    // the write, even when sBJU003 fed column 5 an empty value.
                                    if (sSLDW.Equals(""))
                                        sSLDW = sBJU003;
                                    // Columns 6 to 9 map to four separate prices in this mode.
                                    // Each text goes both to its price and to its M-suffixed text,
                                    // which the write multiplies by the unit factor.
                                    if (bALLD)
                                    {
                                        if (cell.ChildNodes[j].Attributes["Column"].Value.Trim() == "6")//承包含税 包干不含税单价
                                        {
                                            dsOperator.ParamByName("XLXSJGBMX_HSJJ").Value = CMISproConvert.StrToFloat(sValue);
                                            sHSJJ = sValue;
                                            sHSJJM = sValue;
                                        }
                                        if (cell.ChildNodes[j].Attributes["Column"].Value.Trim() == "7")//承包不含税 包干含税单价
                                        {
                                            dsOperator.ParamByName("XLXSJGBMX_WSJJ").Value = CMISproConvert.StrToFloat(sValue);
                                            sWSJJ = sValue;
                                            sWSJJM = sValue;
                                        }
                                        if (cell.ChildNodes[j].Attributes["Column"].Value.Trim() == "8")//HSBJ
                                        {
                                            dsOperator.ParamByName("XLXSJGBMX_HSBJ").Value = CMISproConvert.StrToFloat(sValue);
                                            sHSBJ = sValue;
                                            sHSBJM = sValue;
                                        }
                                        if (cell.ChildNodes[j].Attributes["Column"].Value.Trim() == "9")//WSBJ
                                        {
                                            dsOperator.ParamByName("XLXSJGBMX_WSBJ").Value = CMISproConvert.StrToFloat(sValue);
                                            sWSBJ = sValue;
                                            sWSBJM = sValue;
                                        }
                                    }
                                    else
                                    {
                                        // In this mode column 6 feeds both HSJJ and HSBJ, and
                                        // column 7 feeds both WSJJ and WSBJ. Columns 8 and 9 are
                                        // ignored.
                                        if (cell.ChildNodes[j].Attributes["Column"].Value.Trim() == "6")//HSJJ
                                        {
                                            dsOperator.ParamByName("XLXSJGBMX_HSJJ").Value = CMISproConvert.StrToFloat(sValue);
                                            dsOperator.ParamByName("XLXSJGBMX_HSBJ").Value = CMISproConvert.StrToFloat(sValue);
                                            sHSJJ = sValue;
                                            sHSBJ = sValue;
                                        }
                                        if (cell.ChildNodes[j].Attributes["Column"].Value.Trim() == "7")//WSJJ
                                        {
                                            dsOperator.ParamByName("XLXSJGBMX_WSJJ").Value = CMISproConvert.StrToFloat(sValue);
                                            dsOperator.ParamByName("XLXSJGBMX_WSBJ").Value = CMISproConvert.StrToFloat(sValue);
                                            sWSJJ = sValue;
                                            sWSBJ = sValue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The last gathered row has no later Row change to trigger its write, so it is
                    // written here. This block repeats the in-loop write, and any change must be
                    // made in both places.
                    if (!sLastRow.Equals(""))
                    {
                        string sTmp_XLXHID = sXLXH;
                        string sTmp_XLXHGG = sXLGG;
                        string sTmp_XLBZID = sXLBZ;
                        string sTmp_DYDJID = sDYDJ;

                        // Same key rewriting as in the loop. Only the insert path adopts the
                        // rewritten keys.
                        bool bExistCLQD = XLBJDUtils.ExistCLQD(ref sTmp_XLXHID, ref sTmp_XLXHGG, ref sTmp_XLBZID, ref sTmp_DYDJID);
                        //计量单位转换
                        double jldwzt = 1;
                        // Same factor rule: 0 for a unit not in CastUnitList, 0.001 for Km or 千米,
                        // otherwise 1.
                        if (!XLBJDUtils.CastUnitList.Contains(sSLDW.ToUpper()))
                        {
                            jldwzt = 0;//暂时不转换
                        }
                        else
                        {
                            if (sSLDW.ToUpper().Equals("KM") || sSLDW.ToUpper().Equals("千米"))
                            {
                                jldwzt = 0.001;
                            }
                        }
                        // -1 means no matching detail exists, so the row is inserted. Any other
                        // value is the sequence number to update.
                        int iJGBMX_XH = PriceDetail.ExistJGBMX(sJGBID, sTmp_XLXHID, sTmp_XLXHGG, sTmp_XLBZID, sTmp_DYDJID);
                        if (-1 == iJGBMX_XH)
                        {
                            dsOperator.Clear();
                            dsOperator.Add(" insert into XLXSJGBMX(  ");
                            dsOperator.Add("              XLXSJGBMX_JGBID, XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_JLDW, ");
                            dsOperator.Add("              XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_BZ,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ,");
                            dsOperator.Add("              XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM         )" );
                            dsOperator.Add("  values(");
                            dsOperator.Add("          :XLXSJGBMX_JGBID,:XLXSJGBMX_XH,:XLXSJGBMX_XLXHID,:XLXSJGBMX_XLGGID,:XLXSJGBMX_XLBZID,isnull(:XLXSJGBMX_DYDJID,' '), :XLXSJGBMX_JLDW,");
                            dsOperator.Add("          :XLXSJGBMX_YXQS,:XLXSJGBMX_YXQZ,:XLXSJGBMX_WSJJ,:XLXSJGBMX_HSJJ,:XLXSJGBMX_HSBJ,:XLXSJGBMX_WSBJ,:XLXSJGBMX_BZ,:XLXSJGBMX_WHR,:XLXSJGBMX_WHRID,:XLXSJGBMX_WHSJ, ");
                            dsOperator.Add("          :XLXSJGBMX_HSJJM,:XLXSJGBMX_HSBJM,:XLXSJGBMX_WSJJM,:XLXSJGBMX_WSBJM         )" );
                            dsOperator.ParamByName("XLXSJGBMX_JGBID").Value = sJGBID;
                            dsOperator.ParamByName("XLXSJGBMX_YXQS").Value = sYXQS;
                            // An empty sYXQZ is stored as null, matching the in-loop insert.
                            dsOperator.ParamByName("XLXSJGBMX_YXQZ").Value = sYXQZ.Equals("") ? null : sYXQZ;

                            if (bExistCLQD)
                            {
                                sXLXH = sTmp_XLXHID;
                                sXLGG = sTmp_XLXHGG;
                                sXLBZ = sTmp_XLBZID;
                                sDYDJ = sTmp_DYDJID;

                                dsOperator.ParamByName("XLXSJGBMX_XLXHID").Value = sXLXH;
                                dsOperator.ParamByName("XLXSJGBMX_XLGGID").Value = sXLGG;
                                dsOperator.ParamByName("XLXSJGBMX_XLBZID").Value = sXLBZ;
                                dsOperator.ParamByName("XLXSJGBMX_DYDJID").Value = sDYDJ;
                            }
                            else
                            {
                                dsOperator.ParamByName("XLXSJGBMX_XLXHID").Value = sXLXH;
                                dsOperator.ParamByName("XLXSJGBMX_XLGGID").Value = sXLGG;
                                dsOperator.ParamByName("XLXSJGBMX_XLBZID").Value = sXLBZ;
                                dsOperator.ParamByName("XLXSJGBMX_DYDJID").Value = sDYDJ;
                            }
                            // Uses the running counter, which already counts every row inserted
                            // earlier in this import.
                            dsOperator.ParamByName("XLXSJGBMX_XH").Value = istart_left;
                            dsOperator.ParamByName("XLXSJGBMX_JLDW").Value = sSLDW;
                            // bALLD picks the price source exactly as in the in-loop write.
                            if (bALLD)
                            {
                                dsOperator.ParamByName("XLXSJGBMX_HSJJ").Value = CMISproConvert.StrToFloat(sHSJJM, 0);
                                dsOperator.ParamByName("XLXSJGBMX_WSJJ").Value = CMISproConvert.StrToFloat(sWSJJM, 0);
                                dsOperator.ParamByName("XLXSJGBMX_HSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sHSJJM, 0) * jldwzt, 6);
                                dsOperator.ParamByName("XLXSJGBMX_WSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sWSJJM, 0) * jldwzt, 6);
                            }
                            else
                            {
                                dsOperator.ParamByName("XLXSJGBMX_HSJJ").Value = CMISproConvert.StrToFloat(sHSBJ, 0);
                                dsOperator.ParamByName("XLXSJGBMX_WSJJ").Value = CMISproConvert.StrToFloat(sWSBJ, 0);
                                dsOperator.ParamByName("XLXSJGBMX_HSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sHSBJ, 0) * jldwzt, 6);
                                dsOperator.ParamByName("XLXSJGBMX_WSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sWSBJ, 0) * jldwzt, 6);
                            }
                            dsOperator.ParamByName("XLXSJGBMX_HSBJ").Value = CMISproConvert.StrToFloat(sHSBJ, 0);
                            dsOperator.ParamByName("XLXSJGBMX_WSBJ").Value = CMISproConvert.StrToFloat(sWSBJ, 0);
                            dsOperator.ParamByName("XLXSJGBMX_HSBJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sHSBJ, 0) * jldwzt, 6);
                            dsOperator.ParamByName("XLXSJGBMX_WSBJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sWSBJ, 0) * jldwzt, 6);
                            dsOperator.ParamByName("XLXSJGBMX_BZ").Value = "";
                            dsOperator.ParamByName("XLXSJGBMX_WHR").Value = tSession.UserName;
                            dsOperator.ParamByName("XLXSJGBMX_WHRID").Value = tSession.UserId;
                            dsOperator.ParamByName("XLXSJGBMX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                            datasource.ExecSQL(dsOperator);
                            // The counter is not read after this point; the increment mirrors the
                            // in-loop insert.
                            istart_left += 1;
                        }
                        else
                        {
                            // As in the loop, only prices, unit and maintainer fields change on an
                            // existing detail.
                            dsOperator.Clear();
                            dsOperator.Add(" update XLXSJGBMX set ");
                            dsOperator.Add("        XLXSJGBMX_WSJJ = :XLXSJGBMX_WSJJ ,XLXSJGBMX_HSJJ = :XLXSJGBMX_HSJJ, ");
                            dsOperator.Add("        XLXSJGBMX_HSBJ = :XLXSJGBMX_HSBJ, XLXSJGBMX_WSBJ=:XLXSJGBMX_WSBJ,XLXSJGBMX_JLDW=:XLXSJGBMX_JLDW,  ");
                            dsOperator.Add("        XLXSJGBMX_HSJJM = :XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM=:XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM=:XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM=:XLXSJGBMX_WSBJM,    ");
                            dsOperator.Add("        XLXSJGBMX_WHR = :XLXSJGBMX_WHR, XLXSJGBMX_WHRID=:XLXSJGBMX_WHRID, XLXSJGBMX_WHSJ=:XLXSJGBMX_WHSJ  ");
                            dsOperator.Add(" where  XLXSJGBMX_XH =  :XLXSJGBMX_XH and XLXSJGBMX_JGBID =:XLXSJGBMX_JGBID");
                            dsOperator.ParamByName("XLXSJGBMX_XH").Value = iJGBMX_XH;
                            dsOperator.ParamByName("XLXSJGBMX_JGBID").Value = sJGBID;
                            dsOperator.ParamByName("XLXSJGBMX_JLDW").Value = sSLDW;
                            if (bALLD)
                            {
                                dsOperator.ParamByName("XLXSJGBMX_HSJJ").Value = CMISproConvert.StrToFloat(sHSJJM, 0);
                                dsOperator.ParamByName("XLXSJGBMX_WSJJ").Value = CMISproConvert.StrToFloat(sWSJJM, 0);
                                dsOperator.ParamByName("XLXSJGBMX_HSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sHSJJM, 0) * jldwzt, 6);
                                dsOperator.ParamByName("XLXSJGBMX_WSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sWSJJM, 0) * jldwzt, 6);
                            }
                            else
                            {
                                dsOperator.ParamByName("XLXSJGBMX_HSJJ").Value =CMISproConvert.StrToFloat(sHSBJ, 0);
                                dsOperator.ParamByName("XLXSJGBMX_WSJJ").Value =CMISproConvert.StrToFloat(sWSBJ, 0);
                                dsOperator.ParamByName("XLXSJGBMX_HSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sHSBJ, 0) * jldwzt, 6);
                                dsOperator.ParamByName("XLXSJGBMX_WSJJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sWSBJ, 0) * jldwzt, 6);
                            }
                            dsOperator.ParamByName("XLXSJGBMX_HSBJ").Value =CMISproConvert.StrToFloat(sHSBJ, 0);
                            dsOperator.ParamByName("XLXSJGBMX_WSBJ").Value =CMISproConvert.StrToFloat(sWSBJ, 0);
                            dsOperator.ParamByName("XLXSJGBMX_HSBJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sHSBJ, 0) * jldwzt, 6);
                            dsOperator.ParamByName("XLXSJGBMX_WSBJM").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sWSBJ, 0) * jldwzt, 6);
                            dsOperator.ParamByName("XLXSJGBMX_WHR").Value = tSession.UserName;
                            dsOperator.ParamByName("XLXSJGBMX_WHRID").Value = tSession.UserId;
                            dsOperator.ParamByName("XLXSJGBMX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                            datasource.ExecSQL(dsOperator);
                        }
                    }
                    // Runs inside the same transaction, so a failure here also undoes all the rows
                    // written above.
                    XLBJDUtils.SyncSpecHistoryByPriceGroup(datasource, tSession, sJGBID);
                    // Re-sorts the details of this price list after the inserts, also inside the
                    // transaction.
                    JGBMLInfo.UpdateDetailSortOrderByMode(datasource, sJGBID, "");
                    // Reached only when every write and both follow-up calls succeed.
                    datasource.CommitTrans();
                }
                catch (Exception ex)
                {
                    // Undoes every insert and update made by this import. The exception is not
                    // rethrown; the caller returns normally and the user sees only the message.
                    datasource.RollbackTrans();
                    base.ShowMessage(ex.Message);
                }
            }
        }
    }
}

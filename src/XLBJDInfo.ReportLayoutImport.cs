/*
 * Imports a compressed spreadsheet layout as detail rows of one quote. The input is Base64 text,
 * zlib-compressed, holding XML with Report, then Cells, then cell elements; each cell carries Row,
 * Column and Value attributes. Cells are gathered row by row into the parameters of one reused
 * insert statement, and each finished row is written to XLXSBJDMX. After the rows are written, the
 * same transaction runs batch helpers to sync spec history, match details, update related markings
 * and recalculate the new rows. The quote scheme decides which optional columns exist and how
 * their numbers are laid out.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Xml;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Factory;
using BraraRia.N_MISPRO;
using BraraRia.N_COMPRESS;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        //清单读取报表YS按钮
        public void ReadBBYS(string sRep, string sBJFLID, string sBJDID, string sBJRQ, string sJGBID, string sJGCIDS, string sXSQYID, bool bHSBZ, string sBJLY, string sBJU003, string sDefaultXLBZID, string sPJLX, string sFKQXNR, string sSYDWID, string sTBJCLID, string sLBJCLID, string sTJ, string sLJ, string sCPBJMRXSWS)
        {
            // The import runs only when this user already has an entry in dicReadBBYS and that
            // entry is "N". Setting it to "Y" at once means a later call for the same user skips
            // the whole body for as long as the entry stays "Y".
            if(dicReadBBYS.ContainsKey(CurSession.UserId) && dicReadBBYS[CurSession.UserId]=="N")
            {

            dicReadBBYS[CurSession.UserId] = "Y";

            // Convert.FromBase64String throws FormatException on text that is not valid Base64.
            // This runs before the try block, so no transaction is open yet.
            byte[] ZipBuf = Convert.FromBase64String(sRep);
            // These locals carry one row's values across several cells, because each cell fills
            // only one column. They also mirror parameter values that the flush step reads back.
            string sReapXML = "", sRow="", sCPXLXH="", sSpec="",sCol_6="0",sCol_9="",sCPBJ="0",sXDGG="",sXDYS="0",sBJCPXJ="0";
            string sCol_2 = "", sCol_10="", sCol_8Value = "", sCol_11Value="", sFBH="";
            byte[] ReapXMLBuf = new byte[0];

            //解压并转成依据
            ReapXMLBuf = ZlibCompress.DecompressBytes(ZipBuf);
            // Encoding.Default is the system's default code page, so the bytes must have been
            // written in that encoding for names and specs to decode correctly.
            sReapXML = System.Text.Encoding.Default.GetString(ReapXMLBuf, 0, ReapXMLBuf.Length);

            // If the decoded text is empty or only whitespace, nothing is inserted and no
            // transaction is opened.
            if (!string.IsNullOrEmpty(sReapXML.Trim()))
            {
                // Doubling each single quote lets the id sit inside the quoted literal of the
                // where clause passed to GetMaxXH. A null id becomes an empty string.
                string sSafeBJDID = (sBJDID ?? "").Replace("'", "''");
                // The next sequence number is the quote's current maximum plus one. New rows are
                // numbered on from existing ones, and iNewXH goes up by one after each insert.
                int iNewXH = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XH", "XLXSBJDMX_BJDID='" + sSafeBJDID + "'") + 1;
                // The display order is derived the same way from its own column, so it can differ
                // from the sequence number when the existing rows differ.
                int iNewXSSX = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XSSX", "XLXSBJDMX_BJDID = '" + sSafeBJDID + "'") + 1;
                string sIsshow = "";
                // iTempXH keeps the first sequence number given out by this import. The batch
                // helpers after the loop receive iTempXH or iTempXH - 1, so they act on rows from
                // this import.
                int iTempXH = 0;
                if (iTempXH == 0) { iTempXH = iNewXH;}

                // The option value selects how spec text is normalised in column 2. "A" turns
                // every separator into ×, "B" turns it into *, and any other value leaves the text
                // as typed.
                string sProduceCustomType = base.GetOption(102579000, "XLJGU007");    //厂家定制模式，若有新的厂家模式，则在此处修改兼容

                TDatabase Dat = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder objSql = new SqlBuilder(Dat);

                // The quote scheme entity supplies the Y/N flags that switch the optional
                // spreadsheet columns on or off.
                ComponentCategoryInfo objBJFLXX = XLBJDUtils.GetBJFLXX(sBJFLID);     //获取报价方案实体

                string sLX1 = objBJFLXX.XLXSBJFL_BJJCLLX;//允许输入类型1
                string sLX2 = objBJFLXX.XLXSBJFL_LJJCLLX;//允许输入类型2
                string sTZHQ = objBJFLXX.XLXSBJFL_TZCLHQ;//是否能获取调整材料
                string sHQCLDY = objBJFLXX.XLXSBJFL_BJDHQLY;//获取材料的方式
                string sYXJGFLAG = objBJFLXX.XLXSBJFL_XSYXJ;
                string sYZFLAG = objBJFLXX.XLXSBJFL_XSYZ;
                string sYSCPFLAG = objBJFLXX.XLXSBJFL_XSYSCP;
                string sFBHFLAG = objBJFLXX.XLXSBJFL_XSFBH;
                string sCPBJXJFLAG = objBJFLXX.XLXSBJFL_XSCPBJXJ;          //是否显示CPBJXJ与BJJEXJ两列

                // Columns 1 to 7 are fixed. Optional columns get numbers from 8 upward in this
                // order, and only the ones switched on take a number. Disabled ones stay 0, and
                // the != 0 guards below make sure 0 never matches a cell.
                int iTemp = 7;
                int iYXJG = 0, iYZ = 0, iBZ = 0, iCPBJ = 0, iYSCP = 0, iFBH = 0, iBJCPXJ = 0, iBJJEXJ = 0;

                if (sYXJGFLAG == "Y") iYXJG = ++iTemp;
                if (sYZFLAG == "Y") iYZ = ++iTemp;

                // Remarks and product text are always present, so they always take the next two
                // numbers. Example: if only YXJG and FBH are on, then YXJG=8, BZ=9, CPBJ=10 and
                // FBH=11.
                iBZ = ++iTemp;
                iCPBJ = ++iTemp;

                if (sYSCPFLAG == "Y") iYSCP = ++iTemp;
                if (sFBHFLAG == "Y") iFBH = ++iTemp;
                // Both subtotal columns are switched on together by one flag. With no other
                // optional column they become 10 and 11.
                if (sCPBJXJFLAG == "Y") { iBJCPXJ = ++iTemp; iBJJEXJ = ++iTemp; }

                // The dictionary maps each trimmed marking id to its trimmed type name, for
                // looking up material types in column 3. Dictionary.Add throws if two rows trim to
                // the same id, and that throw happens before the transaction begins.
                Dictionary<string, string> dicBZ = new Dictionary<string, string>();    //材料标注字典
                dicBZ.Clear();
                // The same builder is reused. It is cleared here for the lookup query and cleared
                // again before the insert is built.
                objSql.Clear();
                objSql.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");

                DataSet dsBZ = Dat.OpenDataSet(objSql);
                if (dsBZ.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsBZ.Tables[0].Rows.Count; i++)
                    {
                        dicBZ.Add(dsBZ.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(), dsBZ.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                    }
                }

                //打开Xml   将要读取的字符串加载到XmlDocument对象中
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities that the XML
                // refers to.
                doc.XmlResolver = null;
                // Malformed XML throws XmlException here, outside the try block, so nothing has
                // been written yet.
                doc.LoadXml(sReapXML);

                //找到Report节点
                XmlNode n1 = doc.SelectSingleNode("Report");

                //取得所有Cells节点
                XmlNodeList n = n1.SelectNodes("Cells");
                // Any exception from here on rolls back every insert and update of this import,
                // and it is shown as a message instead of being passed to the caller.
                try
                {
                    // All row inserts and the batch updates that follow share this one transaction
                    // and are committed together.
                    Dat.BeginTrans();

                    // The insert text is built once and its named parameters are overwritten for
                    // each row. A parameter not set for a row keeps whatever value it held for the
                    // previous row.
                    objSql.Clear ();
                    objSql.Add(" insert into XLXSBJDMX( ");
                    objSql.Add("    XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, ");
                    objSql.Add("    XLXSBJDMX_XLBZID,XLXSBJDMX_XDXLBZID,XLXSBJDMX_XDXLXHID, XLXSBJDMX_DYDJID, XLXSBJDMX_XLYSID, XLXSBJDMX_BJCP,XLXSBJDMX_BJCPSD,XLXSBJDMX_WGCPBZ, ");
                    objSql.Add("    XLXSBJDMX_JLDW, XLXSBJDMX_BJSL, XLXSBJDMX_JGBBJ, XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_BJSDBZ,XLXSBJDMX_TZQBJJE, XLXSBJDMX_BJJE, XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL, ");
                    objSql.Add("    XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_YXJG,XLXSBJDMX_YZ,XLXSBJDMX_YSCP,XLXSBJDMX_FBH,XLXSBJDMX_CPBJXJ,XLXSBJDMX_BJJEXJ,XLXSBJDMX_BZ, XLXSBJDMX_DZSC,XLXSBJDMX_WHRID, XLXSBJDMX_WHR, XLXSBJDMX_WHSJ)");
                    objSql.Add(" values(");
                    objSql.Add("    :XLXSBJDMX_BJDID, :XLXSBJDMX_XH, :XLXSBJDMX_XSSX, :XLXSBJDMX_XLXHID, :XLXSBJDMX_XLGGID, ");
                    // isnull in SQL turns a null voltage into a single space, and a null subtotal
                    // below into 0.
                    objSql.Add("    :XLXSBJDMX_XLBZID,:XLXSBJDMX_XDXLBZID,:XLXSBJDMX_XDXLXHID, isnull(:XLXSBJDMX_DYDJID,' '), :XLXSBJDMX_XLYSID, :XLXSBJDMX_BJCP,:XLXSBJDMX_BJCPSD,:XLXSBJDMX_WGCPBZ, ");
                    objSql.Add("    :XLXSBJDMX_JLDW, :XLXSBJDMX_BJSL, :XLXSBJDMX_JGBBJ, :XLXSBJDMX_TZQCPBJ,:XLXSBJDMX_TZCPBJ,:XLXSBJDMX_CPBJ,:XLXSBJDMX_BJSDBZ,:XLXSBJDMX_TZQBJJE, :XLXSBJDMX_BJJE, :XLXSBJDMX_JGBJJ,:XLXSBJDMX_CLCB,:XLXSBJDMX_JGBBJJCL,:XLXSBJDMX_JGBBJJCE,:XLXSBJDMX_CLZL, ");
                    objSql.Add("    :XLXSBJDMX_BJDHQCLCB,:XLXSBJDMX_CLCBJCL,:XLXSBJDMX_JGBBJLJJCL,:XLXSBJDMX_YXJG,:XLXSBJDMX_YZ,:XLXSBJDMX_YSCP,:XLXSBJDMX_FBH,isnull(:XLXSBJDMX_CPBJXJ,0),isnull(:XLXSBJDMX_BJJEXJ,0),:XLXSBJDMX_BZ, :XLXSBJDMX_DZSC,:XLXSBJDMX_WHRID, :XLXSBJDMX_WHR, :XLXSBJDMX_WHSJ)");

                    // The quote id is the same for every row, so it is set once outside the loop.
                    objSql.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;

                    string sCol_4 = "";//存储尺寸单单元格中的值
                    string sMRJLDW = "";//型号默认计量单位
                    // Each child of a Cells element holds the cell elements. Rows are told apart
                    // only by the Row attribute, not by the XML nesting.
                    foreach (XmlNode xn2 in n)
                    {
                        for (int i = 0; i < xn2.ChildNodes.Count; i++)
                        {
                            XmlNode nodeXLGG = xn2.ChildNodes[i];
                            for (int j = 0; j < nodeXLGG.ChildNodes.Count; j++)
                            {
                                // Rows numbered below 2 are header rows and are skipped.
                                // float.Parse throws on a Row value that is not numeric, and that
                                // exception ends in rollback.
                                if (float.Parse(nodeXLGG.ChildNodes[j].Attributes["Row"].Value.Trim()) >= 2)              //不是标题行则开始
                                {

                                    // A change in Row value means the previous row is complete.
                                    // That row is flushed as one insert, and then the parameters
                                    // are reset for the new row. This only works if the cells of a
                                    // row appear one after another; if a row number shows up again
                                    // later, it becomes a separate insert.
                                    if (!sRow.Equals(nodeXLGG.ChildNodes[j].Attributes["Row"].Value.Trim()))
                                    {
                                        // sRow is empty only before the first data row, so no
                                        // insert happens on the first change.
                                        if (!sRow.Equals(""))
                                        {
                                            // ExistCLQD receives model, spec, marking and voltage
                                            // by ref. When it returns true, the values it may have
                                            // changed are copied back into the id parameters.
                                            if (XLBJDUtils.ExistCLQD(ref sCPXLXH, ref sXDGG, ref sCol_10, ref sCol_4))    //汇总材料清单
                                            {
                                                objSql.ParamByName("XLXSBJDMX_XLXHID").Value = sCPXLXH;
                                                objSql.ParamByName("XLXSBJDMX_XDXLXHID").Value = sCPXLXH;
                                                objSql.ParamByName("XLXSBJDMX_XLGGID").Value = sXDGG;
                                                objSql.ParamByName("XLXSBJDMX_XLBZID").Value = sCol_10;
                                                objSql.ParamByName("XLXSBJDMX_DYDJID").Value = sCol_4;
                                                objSql.ParamByName("XLXSBJDMX_XDXLBZID").Value = sCol_10;

                                                if (string.IsNullOrEmpty(sSpec))
                                                {
                                                    // With no explicit product text, the product becomes
                                                    // model-voltage spec. Example: "YJV", "0.6/1kV" and
                                                    // "3×95" give "YJV-0.6/1kV 3×95".
                                                    objSql.ParamByName("XLXSBJDMX_BJCP").Value = sCPXLXH + "-" + sCol_4 + " " + sXDGG;  //报价产品带出 型号+电压等级+规格
                                                }
                                            }
                                            // BJCPSD records whether the product text came from
                                            // the explicit product column (Y) or was built from
                                            // model, voltage and spec (N).
                                            if (!string.IsNullOrEmpty(sSpec))
                                            {
                                                objSql.ParamByName("XLXSBJDMX_BJCPSD").Value = "Y";
                                            }
                                            else
                                            {
                                                objSql.ParamByName("XLXSBJDMX_BJCPSD").Value = "N";
                                            }
                                            objSql.ParamByName("XLXSBJDMX_XH").Value = iNewXH;//序号
                                            objSql.ParamByName("XLXSBJDMX_XSSX").Value = iNewXSSX;//显示顺序

                                            // The default colour is looked up from the model and
                                            // spec that are current at flush time.
                                            objSql.ParamByName("XLXSBJDMX_XLYSID").Value = GetDefaultYSID(sCPXLXH, sXDGG);//默认颜色
                                            objSql.ParamByName("XLXSBJDMX_JGBBJ").Value = 0.0;
                                            objSql.ParamByName("XLXSBJDMX_TZQCPBJ").Value = 0.0;
                                            objSql.ParamByName("XLXSBJDMX_TZCPBJ").Value = 0;
                                            objSql.ParamByName("XLXSBJDMX_YXJG").Value = CMISproConvert.StrToFloat(sXDYS, 0);
                                            // The price is read back from the parameter because
                                            // only the parameter holds it. A nonzero price marks
                                            // the price as set (BJSDBZ = Y).
                                            if (CMISproConvert.StrToFloat(((TSQLParameter)objSql.ParamByName("XLXSBJDMX_CPBJ")).Value.ToString()) != 0)
                                            {
                                                objSql.ParamByName("XLXSBJDMX_BJSDBZ").Value = "Y";
                                            }
                                            else
                                            {
                                                objSql.ParamByName("XLXSBJDMX_BJSDBZ").Value = "N";
                                            }
                                            objSql.ParamByName("XLXSBJDMX_JGBJJ").Value = 0.0;
                                            objSql.ParamByName("XLXSBJDMX_CLCB").Value = 0.0;
                                            objSql.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = 0.0;        //报价单获取的材料成本
                                            objSql.ParamByName("XLXSBJDMX_CLZL").Value = 0.0;             //材料重量
                                            // The amount is quantity times price, rounded to 2
                                            // places by NumberUtils.RoundX. Example: quantity "2"
                                            // and price 150.5 give 301. Text that does not parse
                                            // counts as 0.
                                            objSql.ParamByName("XLXSBJDMX_BJJE").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sCol_6, 0) * CMISproConvert.StrToFloat(((TSQLParameter)objSql.ParamByName("XLXSBJDMX_CPBJ")).Value.ToString(), 0), 2);    //金额
                                            
                                            //调整前金额
                                            objSql.ParamByName("XLXSBJDMX_TZQBJJE").Value = objSql.ParamByName("XLXSBJDMX_BJJE").Value;
                                      
                                            // The cost and difference fields start at zero.
                                            // CalcBJDMXAfterIns fills in calculated values once
                                            // all rows exist.
                                            objSql.ParamByName("XLXSBJDMX_JGBBJJCE").Value = 0;
                                            objSql.ParamByName("XLXSBJDMX_JGBBJJCL").Value = 0;
                                            objSql.ParamByName("XLXSBJDMX_CLCBJCL").Value = 0;
                                            objSql.ParamByName("XLXSBJDMX_JGBBJLJJCL").Value = 0;
                                            objSql.ParamByName("XLXSBJDMX_WGCPBZ").Value = "N";

                                            //是否默认打折赠送
                                            if (XLBJDUtils.IsAutoDiscounted(sCol_10))
                                            {
                                                // DZSC is set according to whether the row's marking
                                                // is one that IsAutoDiscounted treats as discounted
                                                // by default.
                                                objSql.ParamByName("XLXSBJDMX_DZSC").Value = "Y";
                                            }
                                            else
                                            {
                                                objSql.ParamByName("XLXSBJDMX_DZSC").Value = "N";
                                            }
                                            objSql.ParamByName("XLXSBJDMX_WHR").Value = CurSession.UserName;
                                            objSql.ParamByName("XLXSBJDMX_WHRID").Value = CurSession.UserId;
                                            // Each row gets the maintainer id, name and time of
                                            // the current session.
                                            objSql.ParamByName("XLXSBJDMX_WHSJ").Value = CMISproConvert.ConvertTime(System.DateTime.Now);
                                            // The parameters now hold the complete previous row,
                                            // which is written as one detail row.
                                            Dat.ExecSQL(objSql);
                                     
                                            // Both counters go up only after a successful insert,
                                            // so numbers stay consecutive within the import.
                                            iNewXH++;//序号
                                            iNewXSSX++;//顺序号
                                        }

                                        // Per-row fields are cleared so that a new row without
                                        // those cells does not inherit them. Model, spec and their
                                        // parameters are not cleared here.
                                        objSql.ParamByName("XLXSBJDMX_XLBZID").Value = "";
                                        sCol_10 = "";
                                        objSql.ParamByName("XLXSBJDMX_DYDJID").Value = "";
                                        sCol_4 = "";
                                        // At this point sCPXLXH still holds the model of the row
                                        // just flushed. A column 5 cell in the new row looks the
                                        // unit up again for its own model.
                                        sMRJLDW = GetMRJLDWByJBXH(sCPXLXH);
                                        if (sMRJLDW.Equals(""))
                                            objSql.ParamByName("XLXSBJDMX_JLDW").Value = sBJU003;
                                        else
                                            objSql.ParamByName("XLXSBJDMX_JLDW").Value = sMRJLDW;
                                        // Quantity, price and their string mirrors start at 0, so
                                        // a row without them gets a zero amount.
                                        objSql.ParamByName("XLXSBJDMX_BJSL").Value =0;
                                        sCol_6 = "0";
                                        objSql.ParamByName("XLXSBJDMX_CPBJ").Value = 0;
                                        objSql.ParamByName("XLXSBJDMX_YXJG").Value =0;
                                        sXDYS = "0";
                                        sCol_8Value = "";
                                        sCol_9 = "";
                                        sCol_11Value = "";
                                        sFBH = "";
                                        sBJCPXJ = "0";
                                        sCPBJ = "0";
                                        objSql.ParamByName("XLXSBJDMX_YZ").Value = "";
                                        objSql.ParamByName("XLXSBJDMX_YSCP").Value = "";
                                        objSql.ParamByName("XLXSBJDMX_FBH").Value = "";
                                        objSql.ParamByName("XLXSBJDMX_CPBJXJ").Value = 0;
                                        objSql.ParamByName("XLXSBJDMX_BJJEXJ").Value = 0;
                                        objSql.ParamByName("XLXSBJDMX_BZ").Value = "";
                                        objSql.ParamByName("XLXSBJDMX_BJCP").Value = "";
                                        objSql.ParamByName("XLXSBJDMX_WGCPBZ").Value = "N";

                                        // sSpec is cleared, so the next row builds its product
                                        // text again unless it has its own product column.
                                        sSpec = "";
                                        // This row number is remembered, so later cells with the
                                        // same Row value are added to this row.
                                        sRow = nodeXLGG.ChildNodes[j].Attributes["Row"].Value.Trim();
                                    }

                                    // Every cell's Value is trimmed, and then only the branch
                                    // whose column number matches uses it.
                                    sCol_2 = nodeXLGG.ChildNodes[j].Attributes["Value"].Value.Trim();
                                    if (nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim()== "1")//型号
                                    {
                                        // The model is kept both in the parameter and in sCPXLXH,
                                        // because spec, voltage, unit and colour depend on it.
                                        objSql.ParamByName("XLXSBJDMX_XLXHID").Value = sCol_2;
                                        sCPXLXH = sCol_2;
                                    }
                                    if (nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == "2")//规格
                                    {
                                        if (sProduceCustomType.Equals("A"))
                                        {
                                            // Mode A turns every separator into ×. The chain
                                            // x→X→*→× means "3x95", "3X95" and "3*95" all become
                                            // "3×95".
                                            sCol_2 = sCol_2.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                                        }
                                        else if (sProduceCustomType.Equals("B"))
                                        {
                                            // Mode B turns every separator into *. For example,
                                            // "3×95" and "3x95" both become "3*95".
                                            sCol_2 = sCol_2.Replace("x", "X").Replace("X", "*").Replace("×", "*");
                                        }
                                        objSql.ParamByName("XLXSBJDMX_XLGGID").Value = sCol_2;
                                        sXDGG = sCol_2;
                                        // This product text depends on the model already read for
                                        // the row, so it relies on column 1 coming before column
                                        // 2.
                                        objSql.ParamByName("XLXSBJDMX_BJCP").Value = sCPXLXH + " " + sXDGG;
                                    }
                                    if (nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == "3")//材料类型
                                    {
                                        // The material type name from the cell is turned into a
                                        // marking id by GetBZXLZBZID, using dicBZ and the default
                                        // marking id passed in.
                                        string sXLBZID = XLBJDUtils.GetBZXLZBZID(sCol_2, sDefaultXLBZID,dicBZ);
                                        objSql.ParamByName("XLXSBJDMX_XLBZID").Value = sXLBZID;
                                        sCol_10 = sXLBZID;
                                    }
                                    if (nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == "4")//电压等级
                                    {
                                        // The voltage case is normalised, so "0.6/1KV" and
                                        // "0.6/1kv" both become "0.6/1kV".
                                        sCol_2 = sCol_2.Replace('K', 'k').Replace('v', 'V');
                                        objSql.ParamByName("XLXSBJDMX_DYDJID").Value = sCol_2;
                                        sCol_4 = sCol_2;
                                        // The voltage text rebuilds the product text with the
                                        // model and the spec read so far.
                                        objSql.ParamByName("XLXSBJDMX_BJCP").Value = sCPXLXH + "-" + sCol_2 + " " + sXDGG;
                                    }
                                    if (nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == "5")//计量单位
                                    {
                                        sMRJLDW = GetMRJLDWByJBXH(sCPXLXH);
                                        // A blank unit falls back to the model's default unit, or
                                        // to sBJU003 when the model has none.
                                        if (sCol_2.Trim().Equals(""))
                                        {
                                            if (sMRJLDW.Equals(""))
                                                objSql.ParamByName("XLXSBJDMX_JLDW").Value =sBJU003;
                                            else
                                                objSql.ParamByName("XLXSBJDMX_JLDW").Value = sMRJLDW;
                                        }
                                        else
                                        {
                                            // The common units are matched without regard to case
                                            // and written in a fixed spelling (Km, M, Kg, T). Any
                                            // other text is kept as typed.
                                            if (sCol_2.Trim().ToUpper().Equals("KM"))
                                                objSql.ParamByName("XLXSBJDMX_JLDW").Value = "Km";
                                            else if (sCol_2.Trim().ToUpper().Equals("M"))
                                                objSql.ParamByName("XLXSBJDMX_JLDW").Value = "M";
                                            else if (sCol_2.Trim().ToUpper().Equals("KG"))
                                                objSql.ParamByName("XLXSBJDMX_JLDW").Value = "Kg";
                                            else if (sCol_2.Trim().ToUpper().Equals("T"))
                                                objSql.ParamByName("XLXSBJDMX_JLDW").Value = "T";
                                            else
                                                objSql.ParamByName("XLXSBJDMX_JLDW").Value = sCol_2.Trim();
                                        }
                                    }
                                    if (nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == "6")//数量
                                    {
                                        // Quantity text that does not parse becomes 0. The raw
                                        // text is also kept in sCol_6 for working out the amount.
                                        objSql.ParamByName("XLXSBJDMX_BJSL").Value = CMISproConvert.StrToFloat(sCol_2, 0);
                                        sCol_6 = sCol_2;
                                    }
                                    if (nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == "7")//产品报价
                                    {

                                        // The product price is held only in the parameter. The
                                        // flush step reads it back for BJSDBZ and the amount.
                                        objSql.ParamByName("XLXSBJDMX_CPBJ").Value = CMISproConvert.StrToFloat(sCol_2, 0);
                                    }
                                    // Optional column numbers are compared as text, so a Column of
                                    // "8" matches but "08" does not.
                                    if (iYXJG != 0 && nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == iYXJG.ToString()) //优先价格
                                    {
                                        // sXDYS keeps the priority price, because the flush step
                                        // sets YXJG again from this text.
                                        sXDYS = sCol_2;
                                        objSql.ParamByName("XLXSBJDMX_YXJG").Value = CMISproConvert.StrToFloat(sXDYS, 0);
                                    }
                                    if (iYZ != 0 && nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == iYZ.ToString()) //优先原值
                                    {
                                        sCol_8Value = sCol_2;
                                        objSql.ParamByName("XLXSBJDMX_YZ").Value = sCol_8Value;
                                    }
                                    // Remarks and product text have no guard, because their column
                                    // numbers are always assigned.
                                    if (nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == iBZ.ToString()) //备注
                                    {
                                        objSql.ParamByName("XLXSBJDMX_BZ").Value = sCol_2;
                                    }
                                    if (nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == iCPBJ.ToString()) //产品标称
                                    {
                                        // Explicit product text overwrites any built text, and
                                        // while sSpec is not empty the flush step keeps it.
                                        sSpec = sCol_2;
                                        objSql.ParamByName("XLXSBJDMX_BJCP").Value =sSpec;
                                    }

                                    if (iYSCP != 0 && nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == iYSCP.ToString()) //原始产品
                                    {
                                        sCol_11Value = sCol_2;
                                        objSql.ParamByName("XLXSBJDMX_YSCP").Value = sCol_11Value;
                                    }
                                    if (iFBH != 0 && nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == iFBH.ToString()) //防爆号
                                    {
                                        sFBH = sCol_2;
                                        objSql.ParamByName("XLXSBJDMX_FBH").Value= sFBH;
                                    }
                                    // These two subtotal columns are parsed as numbers, and text
                                    // that does not parse becomes 0.
                                    if (iBJCPXJ != 0 && nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == iBJCPXJ.ToString())
                                    {
                                        sBJCPXJ = sCol_2;
                                        objSql.ParamByName("XLXSBJDMX_CPBJXJ").Value = CMISproConvert.StrToFloat(sBJCPXJ, 0);
                                    }
                                    if (iBJJEXJ != 0 && nodeXLGG.ChildNodes[j].Attributes["Column"].Value.Trim() == iBJJEXJ.ToString())
                                    {
                                        sCPBJ = sCol_2;
                                        objSql.ParamByName("XLXSBJDMX_BJJEXJ").Value = CMISproConvert.StrToFloat(sCPBJ, 0);
                                    }
                                }
                            }
                        }
                    }

                    // The last row has no following row change, so it is flushed here after the
                    // loop, in the same way as the others.
                    if (!sRow.Equals(""))
                    {
                        if (XLBJDUtils.ExistCLQD(ref sCPXLXH, ref sXDGG, ref sCol_10, ref sCol_4))    //同时添加清单
                        {
                            objSql.ParamByName("XLXSBJDMX_XLXHID").Value = sCPXLXH;
                            objSql.ParamByName("XLXSBJDMX_XDXLXHID").Value = sCPXLXH;
                            objSql.ParamByName("XLXSBJDMX_XLGGID").Value = sXDGG;
                            objSql.ParamByName("XLXSBJDMX_XLBZID").Value = sCol_10;
                            objSql.ParamByName("XLXSBJDMX_DYDJID").Value = sCol_4;
                            objSql.ParamByName("XLXSBJDMX_XDXLBZID").Value = sCol_10;

                            if (string.IsNullOrEmpty(sSpec))
                            {
                                objSql.ParamByName("XLXSBJDMX_BJCP").Value = sCPXLXH + "-" + sCol_4 + " " + sXDGG;  //报价产品带出 型号+电压等级+规格
                            }
                        }

                        if (!string.IsNullOrEmpty(sSpec))
                        {
                            objSql.ParamByName("XLXSBJDMX_BJCPSD").Value = "Y";
                        }
                        else
                        {
                            objSql.ParamByName("XLXSBJDMX_BJCPSD").Value = "N";
                        }
                        objSql.ParamByName("XLXSBJDMX_XH").Value = iNewXH;//序号
                        objSql.ParamByName("XLXSBJDMX_XSSX").Value = iNewXSSX;//显示顺序

                        objSql.ParamByName("XLXSBJDMX_XLYSID").Value = GetDefaultYSID(sCPXLXH, sXDGG);//默认颜色
                        objSql.ParamByName("XLXSBJDMX_JGBBJ").Value = 0.0;
                        objSql.ParamByName("XLXSBJDMX_TZQCPBJ").Value = 0.0;
                        objSql.ParamByName("XLXSBJDMX_TZCPBJ").Value = 0;
                        objSql.ParamByName("XLXSBJDMX_YXJG").Value = CMISproConvert.StrToFloat(sXDYS, 0);
                        // Here the optional text and subtotal fields are set again from their
                        // local copies before the insert.
                        objSql.ParamByName("XLXSBJDMX_YZ").Value = sCol_8Value;
                        objSql.ParamByName("XLXSBJDMX_YSCP").Value = sCol_11Value;
                        objSql.ParamByName("XLXSBJDMX_FBH").Value = sFBH;
                        objSql.ParamByName("XLXSBJDMX_CPBJXJ").Value = CMISproConvert.StrToFloat(sBJCPXJ, 0);
                        objSql.ParamByName("XLXSBJDMX_BJJEXJ").Value = CMISproConvert.StrToFloat(sCPBJ, 0);

                        if (CMISproConvert.StrToFloat(((TSQLParameter)objSql.ParamByName("XLXSBJDMX_CPBJ")).Value.ToString()) != 0)
                        {
                            objSql.ParamByName("XLXSBJDMX_BJSDBZ").Value = "Y";
                        }
                        else
                        {
                            objSql.ParamByName("XLXSBJDMX_BJSDBZ").Value = "N";
                        }
                        objSql.ParamByName("XLXSBJDMX_JGBJJ").Value = 0.0;
                        objSql.ParamByName("XLXSBJDMX_CLCB").Value = 0.0;
                        objSql.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = 0.0;        //报价单获取的材料成本
                        objSql.ParamByName("XLXSBJDMX_CLZL").Value = 0.0;             //材料重量
                        // The amount is the same quantity times price rounded to 2 places, passed
                        // here in its string form.
                        objSql.ParamByName("XLXSBJDMX_BJJE").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sCol_6, 0) * CMISproConvert.StrToFloat(((TSQLParameter)objSql.ParamByName("XLXSBJDMX_CPBJ")).Value.ToString(), 0), 2).ToString();    //金额

                        //调整前金额
                        objSql.ParamByName("XLXSBJDMX_TZQBJJE").Value = objSql.ParamByName("XLXSBJDMX_BJJE").Value;

                        objSql.ParamByName("XLXSBJDMX_JGBBJJCE").Value = 0;
                        objSql.ParamByName("XLXSBJDMX_JGBBJJCL").Value = 0;
                        objSql.ParamByName("XLXSBJDMX_CLCBJCL").Value = 0;
                        objSql.ParamByName("XLXSBJDMX_JGBBJLJJCL").Value = 0;
                        objSql.ParamByName("XLXSBJDMX_WGCPBZ").Value = "N";

                        //是否默认打折赠送
                        if (XLBJDUtils.IsAutoDiscounted(sCol_10))
                        {
                            objSql.ParamByName("XLXSBJDMX_DZSC").Value = "Y";
                        }
                        else
                        {
                            objSql.ParamByName("XLXSBJDMX_DZSC").Value = "N";
                        }
                        objSql.ParamByName("XLXSBJDMX_WHR").Value = CurSession.UserName;
                        objSql.ParamByName("XLXSBJDMX_WHRID").Value = CurSession.UserId;
                        objSql.ParamByName("XLXSBJDMX_WHSJ").Value = CMISproConvert.ConvertTime(System.DateTime.Now);
                        // The insert is done inside the same transaction, so a later failure also
                        // removes this row.
                        Dat.ExecSQL(objSql);

                        iNewXH++;
                        iNewXSSX++;
                    }

                    //同步规格历史
                    XLBJDUtils.SyncXLXSBJXLGGTHB_ByXLXSBJDMX_Batch(Dat, CurSession, sBJDID, "", iTempXH - 1);

                    // BJU038 lists the categories that use detail matching. The selected category
                    // value is tested as a substring of that list.
                    string strPJBZ = base.GetOption("BJU038");//材料标注显示设置
                    //有方案设置的才读取
                    if (!string.IsNullOrEmpty(strPJBZ) && strPJBZ.Contains(CategoryCombo.SelectedValue.Trim()))
                    {
                        // Matching runs only for rows from iTempXH onward and uses the price table
                        // id sJGBID.
                        UpdateMatchedDetails(Dat, objSql, sBJDID, iTempXH, sJGBID);
                    }

                    //批量更新关联标注
                    XLBJDUtils.UpdateXDXLBZID(Dat, objSql, sBJDID, "", iTempXH - 1, ref sIsshow);
                 
                    // Amounts and costs of the new rows are recalculated with options BJU002 and
                    // BJU018 and the unit default sBJU003.
                    XLBJDCalcUtils.CalcBJDMXAfterIns(Dat, objSql, sBJDID, iTempXH, base.GetOption("BJU002"), sBJU003, base.GetOption("BJU018"),
                                                                    CurSession.UserId, CurSession.UserName, ref sIsshow);

                    // Commit happens only after all inserts and all batch updates have succeeded.
                    Dat.CommitTrans();

                }
                catch (Exception ex)
                {
                    // Rolling back undoes every row and every batch update of this import.
                    Dat.RollbackTrans();
                    // Only the message is shown and the exception is not rethrown, so the method
                    // returns normally after a failure.
                    ShowMessage(ex.Message);
                }
            }
        }
    }
    }
}

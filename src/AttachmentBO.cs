/*
 * Persists one row of extension values per quote, keyed by BJDID, in XLXSBJKZXX, and reads those
 * rows back into FJXXModel objects. The save path runs through the base class: BeforeSaveAction
 * stamps the maintainer fields, DataLogicValid checks required fields against the setup table
 * XLXSBJKZXXSZ, and SetSqlParamWithMO adjusts parameters before the insert, update or delete
 * statements built here execute. AfterSaveAction then hands the BJDID to another class. Reading
 * goes either through GetWFJXXList for a single quote or through GetIFJXXList, which pages over
 * the query that PreQuerySQL builds. Column aliases must match model property names, because rows
 * are copied into models by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Caching;
using System.Reflection;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MISPRO;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆销售报价附件信息
    /// </summary>
    public class AttachmentBO : BOBase
    {
        /// <summary>
        /// 覆盖基类函数，生成更新sql语句。固定栏目需要相应改写
        /// </summary>
        protected override void PreUpdateSQL()
        {
            // The base statements are kept and this update is appended; it is keyed only by BJDID,
            // so every row with that BJDID is rewritten. The five numeric columns go through
            // isnull, so a null KZSZ parameter is stored as 0.
            base.PreUpdateSQL();
            UpdateSQL.Add("update XLXSBJKZXX    set XLXSBJKZXX_KZSZ01 = isnull(:KZSZ01,0),       XLXSBJKZXX_KZSZ02 = isnull(:KZSZ02,0),       XLXSBJKZXX_KZSZ03 = isnull(:KZSZ03,0),       XLXSBJKZXX_KZSZ04 = isnull(:KZSZ04,0),       XLXSBJKZXX_KZSZ05 = isnull(:KZSZ05,0),       XLXSBJKZXX_KZZF01 = :KZZF01,        XLXSBJKZXX_KZZF02 = :KZZF02,        XLXSBJKZXX_KZZF03 = :KZZF03,        XLXSBJKZXX_KZZF04 = :KZZF04,        XLXSBJKZXX_KZZF05 = :KZZF05,        XLXSBJKZXX_KZZF06 = :KZZF06,        XLXSBJKZXX_KZZF07 = :KZZF07,        XLXSBJKZXX_KZZF08 = :KZZF08,        XLXSBJKZXX_KZZF09 = :KZZF09,        XLXSBJKZXX_KZZF10 = :KZZF10,        XLXSBJKZXX_KZRQ01 = :KZRQ01,        XLXSBJKZXX_KZRQ02 = :KZRQ02,        XLXSBJKZXX_KZRQ03 = :KZRQ03,        XLXSBJKZXX_KZRQ04 = :KZRQ04,        XLXSBJKZXX_KZRQ05 = :KZRQ05,        XLXSBJKZXX_KZWB01 = :KZWB01,        XLXSBJKZXX_KZWB02 = :KZWB02,        XLXSBJKZXX_KZWB03 = :KZWB03,        XLXSBJKZXX_KZWB04 = :KZWB04,        XLXSBJKZXX_KZWB05 = :KZWB05,        XLXSBJKZXX_WHR=:WHR,       XLXSBJKZXX_WHSJ=:WHSJ,       XLXSBJKZXX_WHRID=:WHRID where  XLXSBJKZXX_BJDID = :BJDID ");
        }

        /// <summary>
        /// 覆盖基类函数，生成插入sql语句。固定栏目需要相应改写
        /// </summary>
        protected override void PreInsertSQL()
        {
            // As in the update, null numeric parameters become 0, while text, date and memo
            // parameters are stored as given, including the nulls SetSqlParamWithMO sets for blank
            // dates.
            base.PreInsertSQL();
            InsertSQL.Add("insert into XLXSBJKZXX(XLXSBJKZXX_BJDID, XLXSBJKZXX_KZSZ01, XLXSBJKZXX_KZSZ02, XLXSBJKZXX_KZSZ03, XLXSBJKZXX_KZSZ04, XLXSBJKZXX_KZSZ05,   XLXSBJKZXX_KZZF01, XLXSBJKZXX_KZZF02, XLXSBJKZXX_KZZF03, XLXSBJKZXX_KZZF04, XLXSBJKZXX_KZZF05, XLXSBJKZXX_KZZF06, XLXSBJKZXX_KZZF07, XLXSBJKZXX_KZZF08, XLXSBJKZXX_KZZF09, XLXSBJKZXX_KZZF10,   XLXSBJKZXX_KZRQ01, XLXSBJKZXX_KZRQ02, XLXSBJKZXX_KZRQ03, XLXSBJKZXX_KZRQ04, XLXSBJKZXX_KZRQ05,   XLXSBJKZXX_KZWB01, XLXSBJKZXX_KZWB02, XLXSBJKZXX_KZWB03, XLXSBJKZXX_KZWB04, XLXSBJKZXX_KZWB05,   XLXSBJKZXX_WHR, XLXSBJKZXX_WHSJ, XLXSBJKZXX_WHRID ) values(:BJDID, isnull(:KZSZ01,0), isnull(:KZSZ02,0), isnull(:KZSZ03,0), isnull(:KZSZ04,0), isnull(:KZSZ05,0),   :KZZF01, :KZZF02, :KZZF03, :KZZF04, :KZZF05, :KZZF06, :KZZF07, :KZZF08, :KZZF09, :KZZF10,   :KZRQ01, :KZRQ02, :KZRQ03, :KZRQ04, :KZRQ05, :KZWB01, :KZWB02, :KZWB03, :KZWB04, :KZWB05, :WHR, :WHSJ, :WHRID) ");
        }

        /// <summary>
        /// 覆盖基类函数，生成删除sql语句。固定栏目需要相应改写
        /// </summary>
        protected override void PreDeleteSQL()
        {
            base.PreDeleteSQL();
            // Removes every extension row for the quote, not just one.
            DeleteSQL.Add("delete from XLXSBJKZXX where XLXSBJKZXX_BJDID = :BJDID");
        }

        /// <summary>
        /// Fills the maintainer name, id and time on the current model before the base save hook
        /// runs, so the WHR, WHRID and WHSJ parameters of the insert or update carry them. WHSJ is
        /// the local time formatted by DateTime.ToString in the current culture.
        /// </summary>
        protected override bool BeforeSaveAction()
        {
            CurMO.WHR = tSession.UserName;
            CurMO.WHRID = tSession.UserId;
            CurMO.WHSJ = System.DateTime.Now.ToString();
            return base.BeforeSaveAction();
        }

        /// <summary>
        /// Runs after the row is written and passes the quote's BJDID to
        /// XSYBJSQFJXX.UpdateLBXSFJXX; only then is the base hook's result returned.
        /// </summary>
        protected override bool AfterSaveAction()
        {
            string sBJDID = (CurMO as FJXXModel).BJDID;
            XSYBJSQFJXX.UpdateLBXSFJXX(sBJDID);
            return base.AfterSaveAction();
        }

        /// <summary>
        /// 数据逻辑检查方法
        /// </summary>
        /// <returns></returns>
        protected override bool DataLogicValid()
        {
            // The WPID of the model decides which required-field rows from the setup table apply
            // to it.
            FJXXModel m = this.CurMO as FJXXModel;
            string sWPID = m.WPID;

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Clear();
            // Only setup rows whose BT flag is 'Y' are read; a null BT counts as 'N'.
            SQL.Add("select XLXSBJKZXXSZ_MC, XLXSBJKZXXSZ_SJLX, XLXSBJKZXXSZ_DYZD,XLXSBJKZXXSZ_XSBZ as XSBZ ");
            SQL.Add("from XLXSBJKZXXSZ ");
            SQL.Add("where isnull(XLXSBJKZXXSZ_BT,'N')  = 'Y' ");
            SQL.Add("order by XLXSBJKZXXSZ_BJSX, XLXSBJKZXXSZ_BH ");
            SQL.ParamByName("pBJDID").Value = m.BJDID;
            DataSet ds1 = db.OpenDataSet(SQL);
            // With no required rows in the setup, no check is made and the base result is
            // returned.
            if (ds1.Tables[0].Rows.Count > 0)
            {
                // Maps a target column name (DYZD) to the index of the first applicable setup row;
                // because the rows come ordered by BJSX and BH, a duplicate DYZD keeps the
                // earliest row's name and type.
                Dictionary<string, int> dStr = new Dictionary<string, int>();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    string sXSBZ = ds1.Tables[0].Rows[i]["XSBZ"].ToString().Trim();
                    // Commas are wrapped around the list so that only whole items match. Example:
                    // XSBZ "W1,W2" becomes ",W1,W2,", which contains ",W2," for WPID "W2", but not
                    // ",W" for WPID "W". An empty XSBZ applies the row to every WPID.
                    string sXSBZs = "," + sXSBZ + ",";
                    if ((sXSBZ.Equals("")) 
                        ||(sXSBZs.Contains("," + sWPID + ","))) 
                    {
                        string sField = ds1.Tables[0].Rows[i]["XLXSBJKZXXSZ_DYZD"].ToString().Trim();
                        if (!dStr.ContainsKey(sField))
                            dStr.Add(sField, i);
                    }
                }

                // A setup row is checked only when its DYZD value names the column behind a
                // property of the model (ExtraNumber01 holds KZSZ01, ExtraText01 KZZF01, ...);
                // rows naming no such column are ignored.
                Type type = m.GetType();
                PropertyInfo[] ps = type.GetProperties();
                // Properties are checked in reflection order and the first failing one ends
                // validation, so only one message is reported.
                foreach (PropertyInfo p in ps)
                {
                    string name = p.Name.Replace("ExtraNumber", "KZSZ").Replace("ExtraText", "KZZF").Replace("ExtraDate", "KZRQ").Replace("ExtraMemo", "KZWB");
                    if (dStr.ContainsKey(name))
                    {
                        string sSJLX = ds1.Tables[0].Rows[dStr[name]]["XLXSBJKZXXSZ_SJLX"].ToString().Trim();
                        // Type "A" is read as a double, and a value of exactly 0 is rejected. Any
                        // other type is read as a string, and only the empty string is rejected.
                        if (sSJLX.Equals("A"))
                        {
                            double dValue = (double)p.GetValue(m, null);
                            if (dValue == 0)
                            {
                                string s1 = ds1.Tables[0].Rows[dStr[name]]["XLXSBJKZXXSZ_MC"].ToString().Trim();
                                // The message uses the MC column of the setup row, so the user
                                // sees the configured field name.
                                StateMessage.Message = s1 + "不允许为零！";
                                return false;
                            }
                        }
                        else
                        {
                            string sValue = (string)p.GetValue(m, null);
                            if (sValue.Equals(""))
                            {
                                string s1 = ds1.Tables[0].Rows[dStr[name]]["XLXSBJKZXXSZ_MC"].ToString().Trim();
                                StateMessage.Message = s1 + "不允许为空！";
                                return false;
                            }
                        }
                    }
                }
            }
            // Reached only when every configured field passed; the base check still decides the
            // final result.
            return base.DataLogicValid();
        }


        /// <summary>
        /// 去掉选项字符串中的标注
        /// </summary>
        private string TSCL( string str)
        {
            // Joins the parts again with commas, dropping everything from the first '|' in each
            // part. Example: "A|x,B,C|y" gives "A,B,C". A leading empty part leaves sValue empty,
            // so it adds no comma and is dropped: ",B" gives "B".
            string sValue = "";
            string sValues = str;
            string[] s = sValues.Split(',');
            for (int i = 0; i < s.Length; i++)
            {
                string s0 = s[i];

                // A separator is added only once sValue holds text, which is why empty leading
                // parts disappear while later empty parts stay ("A,,B" stays "A,,B").
                if (!sValue.Equals(""))
                {
                    sValue += ",";
                }
                if (s0.Contains("|"))
                {
                    string[] s01 = s0.Split('|');
                    sValue += s01[0];
                }
                else 
                {
                    sValue += s0;
                }
            }
            return sValue;
        }

        public override void SetSqlParamWithMO(SqlBuilder SQL, ModelBase MO)
        {
            base.SetSqlParamWithMO(SQL, MO);
            // The parameters are changed only when adding or editing; a delete keeps the base
            // parameter values.
            if ((ControlState == TControlState.Add) || (ControlState == TControlState.Edit))
            {
                FJXXModel mo = MO as FJXXModel;

                // A blank date string would otherwise reach the date column as text. Clearing the
                // parameter and setting it to null stores NULL instead.
                if (mo.ExtraDate01.Trim() == "")
                {
                    SQL.ParamByName("KZRQ01").Clear();
                    SQL.ParamByName("KZRQ01").Value = null;
                }
                if (mo.ExtraDate02.Trim() == "")
                {
                    SQL.ParamByName("KZRQ02").Clear();
                    SQL.ParamByName("KZRQ02").Value = null;
                }
                if (mo.ExtraDate03.Trim() == "")
                {
                    SQL.ParamByName("KZRQ03").Clear();
                    SQL.ParamByName("KZRQ03").Value = null;
                }
                if (mo.ExtraDate04.Trim() == "")
                {
                    SQL.ParamByName("KZRQ04").Clear();
                    SQL.ParamByName("KZRQ04").Value = null;
                }
                if (mo.ExtraDate05.Trim() == "")
                {
                    SQL.ParamByName("KZRQ05").Clear();
                    SQL.ParamByName("KZRQ05").Value = null;
                }
                // Each text parameter is reset and then given the TSCL result, so only the part of
                // each comma-separated item before '|' is saved.
                SQL.ParamByName("KZZF01").Clear();
                SQL.ParamByName("KZZF01").Value = TSCL(mo.ExtraText01);
                SQL.ParamByName("KZZF02").Clear();
                SQL.ParamByName("KZZF02").Value = TSCL(mo.ExtraText02);
                SQL.ParamByName("KZZF03").Clear();
                SQL.ParamByName("KZZF03").Value = TSCL(mo.ExtraText03);
                SQL.ParamByName("KZZF04").Clear();
                SQL.ParamByName("KZZF04").Value = TSCL(mo.ExtraText04);
                SQL.ParamByName("KZZF05").Clear();
                SQL.ParamByName("KZZF05").Value = TSCL(mo.ExtraText05);
                SQL.ParamByName("KZZF06").Clear();
                SQL.ParamByName("KZZF06").Value = TSCL(mo.ExtraText06);
                SQL.ParamByName("KZZF07").Clear();
                SQL.ParamByName("KZZF07").Value = TSCL(mo.ExtraText07);
                SQL.ParamByName("KZZF08").Clear();
                SQL.ParamByName("KZZF08").Value = TSCL(mo.ExtraText08);
                SQL.ParamByName("KZZF09").Clear();
                SQL.ParamByName("KZZF09").Value = TSCL(mo.ExtraText09);
                SQL.ParamByName("KZZF10").Clear();
                SQL.ParamByName("KZZF10").Value = TSCL(mo.ExtraText10);

            }
        }

        /// <summary>
        /// 通过报价单ID查找附件信息，如果数据不存在返回空的附件信息
        /// </summary>
        /// <param name="sBJDID">报价单ID</param>
        /// <returns>附件信息</returns>
        public List<FJXXModel> GetWFJXXList(string sBJDID)
        {
            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            TWorkflow flow = new TWorkflow(session, new Cache());
            // Names in this list are both the select aliases below and the model members they
            // fill; the lists have to stay in step.
            string field = "BJDID,";
            field += "KZZF01,KZZF02,KZZF03,KZZF04,KZZF05,KZZF06,KZZF07,KZZF08,KZZF09,KZZF10,";
            field += "KZSZ01,KZSZ02,KZSZ03,KZSZ04,KZSZ05,KZRQ01,KZRQ02,KZRQ03,KZRQ04,KZRQ05,";
            field += "KZWB01,KZWB02,KZWB03,KZWB04,KZWB05,";
            field += "WHR,WHSJ";

            List<FJXXModel> wfjxxList = new List<FJXXModel>();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Clear();
            SQL.Add("select XLXSBJKZXX_BJDID as BJDID, ");
            SQL.Add("  XLXSBJKZXX_KZZF01 as KZZF01, XLXSBJKZXX_KZZF02 as KZZF02, XLXSBJKZXX_KZZF03 as KZZF03, XLXSBJKZXX_KZZF04 as KZZF04, XLXSBJKZXX_KZZF05 as KZZF05, ");
            SQL.Add("  XLXSBJKZXX_KZZF06 as KZZF06, XLXSBJKZXX_KZZF07 as KZZF07, XLXSBJKZXX_KZZF08 as KZZF08, XLXSBJKZXX_KZZF09 as KZZF09, XLXSBJKZXX_KZZF10 as KZZF10, ");
            SQL.Add("  XLXSBJKZXX_KZSZ01 as KZSZ01, XLXSBJKZXX_KZSZ02 as KZSZ02, XLXSBJKZXX_KZSZ03 as KZSZ03, XLXSBJKZXX_KZSZ04 as KZSZ04, XLXSBJKZXX_KZSZ05 as KZSZ05, ");
            SQL.Add("  XLXSBJKZXX_KZRQ01 as KZRQ01, XLXSBJKZXX_KZRQ02 as KZRQ02, XLXSBJKZXX_KZRQ03 as KZRQ03, XLXSBJKZXX_KZRQ04 as KZRQ04, XLXSBJKZXX_KZRQ05 as KZRQ05, ");
            SQL.Add("  XLXSBJKZXX_KZWB01 as KZWB01, XLXSBJKZXX_KZWB02 as KZWB02, XLXSBJKZXX_KZWB03 as KZWB03, XLXSBJKZXX_KZWB04 as KZWB04, XLXSBJKZXX_KZWB05 as KZWB05, ");
            SQL.Add("  XLXSBJKZXX_WHR as WHR,XLXSBJKZXX_WHSJ as WHSJ ");
            SQL.Add("  from XLXSBJKZXX ");
            // The select is filtered by a single BJDID, and only the first returned row is used.
            SQL.Add(" where XLXSBJKZXX_BJDID = :pBJDID ");
            SQL.Add(" order by XLXSBJKZXX_BJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds1 = db.OpenDataSet(SQL);
            // A new, empty model is created before the query result is checked, so it is returned
            // unchanged when no row exists.
            FJXXModel wfjxxmo = new FJXXModel();
            if (ds1.Tables[0].Rows.Count > 0)
            {
                // Each name in field is a column alias of the select and a property of the model,
                // or (the extension columns) the model's field "_" + name behind its ExtraText01 ...
                foreach (string s in field.Split(','))
                {
                    object v;
                    // The type comes from the name. Names containing "SZ" become floats through
                    // StrToFloat, names containing "RQ" become dates through ConvertDate, and any
                    // other value stays a trimmed string. A new alias containing either substring
                    // would be converted the same way.
                    if (s.IndexOf("SZ") >= 0)
                        v = CMISproConvert.StrToFloat(ds1.Tables[0].Rows[0][s].ToString().Trim());
                    else if (s.IndexOf("RQ") >= 0)
                        v = CMISproConvert.ConvertDate(ds1.Tables[0].Rows[0][s].ToString().Trim());
                    else
                        v = ds1.Tables[0].Rows[0][s].ToString().Trim();
                    // If no public property carries the name, a private instance field "_" + name
                    // is set directly.
                    PropertyInfo p = wfjxxmo.GetType().GetProperty(s);
                    if (p != null) p.SetValue(wfjxxmo, v, null);
                    else wfjxxmo.GetType().GetField("_" + s, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(wfjxxmo, v);
                }
            }
            // The list always holds exactly one model, whether or not a row was found.
            wfjxxList.Add(wfjxxmo);
            return wfjxxList;
        }


        /// <summary>
        /// Returns true if at least one extension row has the given BJDID, and false otherwise.
        /// </summary>
        public bool IsExistFJXX(string sBJDID)
        { 
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Clear();
            SQL.Add("select 1 ");
            SQL.Add("  from XLXSBJKZXX ");
            SQL.Add(" where XLXSBJKZXX_BJDID = :pBJDID ");
            SQL.Add(" order by XLXSBJKZXX_BJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds1 = db.OpenDataSet(SQL);
            if (ds1.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;     
        }

        /// <summary>
        /// 获取分页记录列表
        /// </summary>
        /// <param name="iStart">开始记录数</param>
        /// <param name="iNum">记录行数</param>
        /// <param name="iRowCount">总记录数</param>
        /// <returns></returns>
        public List<FJXXModel> GetIFJXXList(int iStart, int iNum, out int iRowCount)
        {
            List<FJXXModel> moList = new List<FJXXModel>();
            // The query is prepared for iStart + iNum records, which covers the requested page;
            // iRowCount is taken from the count query.
            PreQuerySQL(iStart + iNum, "");
            ReplaceParams();
            iRowCount = OpenQueryCountSQL();
            DataSet ds = dbBO.OpenDataSet(QueryFunctionSQL);
            SetmoList(ds, iStart, iNum, iRowCount, ref moList);
            return moList;
        }

        /// <summary>
        /// Copies rows from iStart up to min(iStart + iNum, iRowCount) - 1. Example: iStart 20,
        /// iNum 10 and iRowCount 25 give rows 20 to 24. The list is filled in place even though it
        /// is also passed by ref.
        /// </summary>
        private void SetmoList(DataSet ds, int iStart, int iNum, int iRowCount, ref List<FJXXModel> moList)
        {
            int last = Math.Min(iStart + iNum, iRowCount);
            for (int i = iStart; i < last; i++)
            {
                FJXXModel m = new FJXXModel();
                SetMO(ds.Tables[0].Rows[i], m);
                moList.Add(m);
            }
        }


        /// <summary>
        /// 生成查询sql语句。
        /// </summary>
        protected override void PreQuerySQL(int maxRecords, string sCondition)
        {
            // The column list and from clause below are appended after whatever base.PreQuerySQL
            // placed in QueryFunctionSQL; all rows of the table are selected, ordered by BJDID.
            base.PreQuerySQL(maxRecords, sCondition);

            QueryFunctionSQL.Add("  XLXSBJKZXX_BJDID as BJDID, ");
            QueryFunctionSQL.Add("  XLXSBJKZXX_KZZF01 as KZZF01, XLXSBJKZXX_KZZF02 as KZZF02, XLXSBJKZXX_KZZF03 as KZZF03, XLXSBJKZXX_KZZF04 as KZZF04, XLXSBJKZXX_KZZF05 as KZZF05, ");
            QueryFunctionSQL.Add("  XLXSBJKZXX_KZZF06 as KZZF06, XLXSBJKZXX_KZZF07 as KZZF07, XLXSBJKZXX_KZZF08 as KZZF08, XLXSBJKZXX_KZZF09 as KZZF09, XLXSBJKZXX_KZZF10 as KZZF10, ");
            QueryFunctionSQL.Add("  XLXSBJKZXX_KZSZ01 as KZSZ01, XLXSBJKZXX_KZSZ02 as KZSZ02, XLXSBJKZXX_KZSZ03 as KZSZ03, XLXSBJKZXX_KZSZ04 as KZSZ04, XLXSBJKZXX_KZSZ05 as KZSZ05, ");
            QueryFunctionSQL.Add("  XLXSBJKZXX_KZRQ01 as KZRQ01, XLXSBJKZXX_KZRQ02 as KZRQ02, XLXSBJKZXX_KZRQ03 as KZRQ03, XLXSBJKZXX_KZRQ04 as KZRQ04, XLXSBJKZXX_KZRQ05 as KZRQ05, ");
            QueryFunctionSQL.Add("  XLXSBJKZXX_KZWB01 as KZWB01, XLXSBJKZXX_KZWB02 as KZWB02, XLXSBJKZXX_KZWB03 as KZWB03, XLXSBJKZXX_KZWB04 as KZWB04, XLXSBJKZXX_KZWB05 as KZWB05, ");
            QueryFunctionSQL.Add("  XLXSBJKZXX_WHR as WHR,XLXSBJKZXX_WHSJ as WHSJ ");
            QueryFunctionSQL.Add("  from XLXSBJKZXX ");
            QueryFunctionSQL.Add(" order by XLXSBJKZXX_BJDID ");

            // The count statement gets its from and where clauses only when more than one record
            // is requested.
            if (maxRecords > 1)
            {
                QueryCountSQL.Add("  from XLXSBJKZXX ");
                QueryCountSQL.Add(" where 1=1 ");
            }

            string field = "BJDID,";
            field += "KZZF01,KZZF02,KZZF03,KZZF04,KZZF05,KZZF06,KZZF07,KZZF08,KZZF09,KZZF10,";
            field += "KZSZ01,KZSZ02,KZSZ03,KZSZ04,KZSZ05,KZRQ01,KZRQ02,KZRQ03,KZRQ04,KZRQ05,";
            field += "KZWB01,KZWB02,KZWB03,KZWB04,KZWB05,";
            field += "WHR,WHSJ";

            // aField holds the same names as the aliases of the select above, in the same order.
            aField = field.Split(',');

        }
    }
}

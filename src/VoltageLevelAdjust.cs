/*
 * Maps the XLXSJGBYZZ1 table onto an entity through attribute-declared SQL and column bindings,
 * and adds static helpers that move per-factor values between that table and number boxes nested
 * in a page's table layout. Each factor row is matched to the box whose NAME attribute equals its
 * factor ID. SaveTZYZ deletes every row for one key (JGBID, XLXHID, XLGGID, XLBZID, DYDJID), then
 * inserts one row per factor from the XLXSTZYZ list, reading each value from the boxes.
 * FillDataToCtls reads the rows for the same key back into the boxes and into the maintainer
 * fields. An empty DYDJID is written and queried as a single space, so saved rows can be found
 * again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.PUB;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    // The generic manager runs these statements. Select and delete filter on the composite key.
    // The update finds the row through the OLD_ values plus JGBID and YZID, so the OLD_ properties
    // must hold the key as it was before the edit. isnull turns a null DYDJID into a space.
    // InsertSql is a query that returns no rows (1 <> 1). DeleteSql has no YZID filter, so it
    // removes every factor row for the key.
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZ1", Umid = 100860017, 
        IsAttach = false, IsWorkFlow = false, UseWhr = true,
        EntitySelSql = @" select XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_YZID, 
 XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ 
 from XLXSJGBYZZ1 
 where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_XLXHID =:XLXSJGBYZZ1_XLXHID and XLXSJGBYZZ1_XLGGID =:XLXSJGBYZZ1_XLGGID and XLXSJGBYZZ1_XLBZID=:XLXSJGBYZZ1_XLBZID  and XLXSJGBYZZ1_DYDJID=:XLXSJGBYZZ1_DYDJID and XLXSJGBYZZ1_YZID=:XLXSJGBYZZ1_YZID",
        UpdateSql = @" update XLXSJGBYZZ1 
 set XLXSJGBYZZ1_XLXHID= :XLXSJGBYZZ1_XLXHID, XLXSJGBYZZ1_XLGGID = :XLXSJGBYZZ1_XLGGID,
   XLXSJGBYZZ1_XLBZID = :XLXSJGBYZZ1_XLBZID, XLXSJGBYZZ1_DYDJID = isnull(:XLXSJGBYZZ1_DYDJID,' '),XLXSJGBYZZ1_TJDH = :XLXSJGBYZZ1_TJDH 
 where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_XLXHID =:OLD_XLXSJGBYZZ1_XLXHID and XLXSJGBYZZ1_XLGGID =:OLD_XLXSJGBYZZ1_XLGGID and XLXSJGBYZZ1_XLBZID=:OLD_XLXSJGBYZZ1_XLBZID    and XLXSJGBYZZ1_DYDJID=:OLD_XLXSJGBYZZ1_DYDJID and XLXSJGBYZZ1_YZID=:XLXSJGBYZZ1_YZID ",
        InsertSql = @" select XLXSJGBYZZ1_JGBID from XLXSJGBYZZ1 where 1 <> 1 ",
        DeleteSql = @" delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_XLXHID =:XLXSJGBYZZ1_XLXHID and XLXSJGBYZZ1_XLGGID =:XLXSJGBYZZ1_XLGGID and XLXSJGBYZZ1_XLBZID=:XLXSJGBYZZ1_XLBZID and XLXSJGBYZZ1_DYDJID=:XLXSJGBYZZ1_DYDJID ")]
    public class VoltageLevelAdjust : EntityManager
    {
        [ColumnMap(DbField = "XLXSJGBYZZ1_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表",  Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 8)]
        public string XLXSJGBYZZ1_JGBID { set; get; }
        [ColumnMap(DbField = "XLXSJGBYZZ1_XLXHID", CtrlName = "cbxXLXHID", DbTitle = "型号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 40)]
        public string XLXSJGBYZZ1_XLXHID { set; get; }
        // The OLD_ properties carry the key columns' values from before an edit, for UpdateSql's
        // where clause. They are not printed.
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ1_XLXHID", CtrlName = "txtOLD_XLXHID", DbTitle = "原型号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 40, PrintVisible = false)]
        public string OLD_XLXSJGBYZZ1_XLXHID { set; get; }
        [ColumnMap(DbField = "XLXSJGBYZZ1_XLGGID", CtrlName = "txtXLGGID", DbTitle = "规格", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 60)]
        public string XLXSJGBYZZ1_XLGGID { set; get; }
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ1_XLGGID", CtrlName = "txtOLD_XLGGID", DbTitle = "原规格", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 60, PrintVisible = false)]
        public string OLD_XLXSJGBYZZ1_XLGGID { set; get; }
        [ColumnMap(DbField = "XLXSJGBYZZ1_XLBZID", CtrlName = "cbxST", DbTitle = "标准", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public string XLXSJGBYZZ1_XLBZID { set; get; }
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ1_XLBZID", CtrlName = "txtOLD_XLBZID", DbTitle = "原标准", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10, PrintVisible = false)]
        public string OLD_XLXSJGBYZZ1_XLBZID { set; get; }
        [ColumnMap(DbField = "XLXSJGBYZZ1_DYDJID", CtrlName = "cbxDYDJID", DbTitle = "电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 20)]
        public string XLXSJGBYZZ1_DYDJID { set; get; }
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ1_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20, PrintVisible = false)]
        public string OLD_XLXSJGBYZZ1_DYDJID { set; get; }
        [ColumnMap(DbField = "XLXSJGBYZZ1_TJDH", CtrlName = "txtTJDH", DbTitle = "调价代号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSJGBYZZ1_TJDH { set; get; }
        [ColumnMap(DbField = "XLXSJGBYZZ1_YZID", CtrlName = "txtYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public string XLXSJGBYZZ1_YZID { set; get; }
        [ColumnMap(DbField = "XLXSJGBYZZ1_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSJGBYZZ1_WHR { set; get; }
        [ColumnMap(DbField = "XLXSJGBYZZ1_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSJGBYZZ1_WHRID { set; get; }
        // The maintenance time is declared as a DateTime field but held in a string property.
        [ColumnMap(DbField = "XLXSJGBYZZ1_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSJGBYZZ1_WHSJ { set; get; }

        // Sets the Enabled state of every number box found through nested Table, TableRow and
        // TableCell controls: read-only while the record is viewed, editable otherwise. Boxes
        // inside other containers keep their state.
        public static void SetControlStateBySt(TControlState ct, ControlCollection Upctrls)
        {
            // Only Table, TableRow and TableCell are descended into. A number box inside any other
            // container, such as a Panel, is not reached.
            foreach (Control c in Upctrls)
            {
                if (c is Table ||
                    c is TableRow ||
                    c is TableCell)
                { SetControlStateBySt(ct, c.Controls); }
                else if (c is gtNumTextBox)
                {
                    gtNumTextBox txt = (gtNumTextBox)c;
                    if (ct == TControlState.Browse)
                    {
                        txt.Enabled = false;
                    }
                    else
                    {
                        txt.Enabled = true;
                    }
                }
            }
        }
        // Returns true once the delete and all inserts have run. Any exception is caught and
        // turned into false. The statements run one at a time on db, and the method starts no
        // transaction of its own.
        public static bool SaveTZYZ(TDatabase db, string sJGBID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, ControlCollection Upctrls, CMISproSession tSession)
        {
            try
            {
                SqlBuilder dsql = new SqlBuilder(db);
                // Deleting first makes a repeat save replace the factor rows for the key instead
                // of adding a second set.
                dsql.Add("delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_XLXHID=:XLXSJGBYZZ1_XLXHID and XLXSJGBYZZ1_XLGGID=:XLXSJGBYZZ1_XLGGID and XLXSJGBYZZ1_XLBZID=:XLXSJGBYZZ1_XLBZID and XLXSJGBYZZ1_DYDJID=:XLXSJGBYZZ1_DYDJID");
                dsql.ParamByName("XLXSJGBYZZ1_JGBID").Value = sJGBID;
                dsql.ParamByName("XLXSJGBYZZ1_XLXHID").Value = sXLXHID;
                dsql.ParamByName("XLXSJGBYZZ1_XLGGID").Value = sXLGGID;
                dsql.ParamByName("XLXSJGBYZZ1_XLBZID").Value = sXLBZID;
                // An empty voltage level becomes a single space here, in the insert, and in
                // FillDataToCtls. This keeps the three in step with the isnull(...,' ') in
                // UpdateSql.
                dsql.ParamByName("XLXSJGBYZZ1_DYDJID").Value = sDYDJID.Equals("") ? " " : sDYDJID;
                db.ExecSQL(dsql);
                SqlBuilder tsql = new SqlBuilder(db);
                // The factor list, not the boxes on the page, decides which rows are written. It
                // is restricted to MXBH 'JZJ' and TJYS '1' and ordered by XSXH and then YZID.
                tsql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='1' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
                DataSet ds = db.OpenDataSet(tsql);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string sYZID = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                    // A factor with no matching box is still inserted, with 0. For example, if the
                    // list holds A and B and only box A exists, holding 2.5, the rows are A=2.5
                    // and B=0.
                    double YZZ = GetDataFromCtls(sYZID, Upctrls);

                    SqlBuilder bsql = new SqlBuilder(db);
                    bsql.Clear();
                    bsql.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                    bsql.Add("values(:XLXSJGBYZZ1_JGBID,:XLXSJGBYZZ1_XLXHID,:XLXSJGBYZZ1_XLGGID,:XLXSJGBYZZ1_XLBZID,:XLXSJGBYZZ1_DYDJID,:XLXSJGBYZZ1_YZID,:XLXSJGBYZZ1_YZZ,:XLXSJGBYZZ1_WHR,:XLXSJGBYZZ1_WHRID,:XLXSJGBYZZ1_WHSJ)");
                    bsql.ParamByName("XLXSJGBYZZ1_JGBID").Value = sJGBID;
                    bsql.ParamByName("XLXSJGBYZZ1_XLXHID").Value = sXLXHID;
                    bsql.ParamByName("XLXSJGBYZZ1_XLGGID").Value = sXLGGID;
                    bsql.ParamByName("XLXSJGBYZZ1_XLBZID").Value = sXLBZID;
                    bsql.ParamByName("XLXSJGBYZZ1_DYDJID").Value = sDYDJID.Equals("") ? " " : sDYDJID;
                    bsql.ParamByName("XLXSJGBYZZ1_YZID").Value = sYZID;
                    bsql.ParamByName("XLXSJGBYZZ1_YZZ").Value = YZZ;
                    // Every row in one save gets the session user, and a timestamp read separately
                    // for each row.
                    bsql.ParamByName("XLXSJGBYZZ1_WHR").Value = tSession.UserName;
                    bsql.ParamByName("XLXSJGBYZZ1_WHRID").Value = tSession.UserId;
                    bsql.ParamByName("XLXSJGBYZZ1_WHSJ").Value = DateTime.Now;
                    db.ExecSQL(bsql);
                }

                return true;
            }
            catch
            { return false; }
        }
        // Depth-first search that returns the first matching box's value. A nested table that
        // returns 0 counts as not found, and the search moves on to later siblings. So a box that
        // really holds 0 and a missing box give the same result. A number box with no NAME
        // attribute makes the Equals call throw, and SaveTZYZ's catch turns that into false.
        private static double GetDataFromCtls(string sYZID, ControlCollection Upctrls)
        {
            foreach (Control c in Upctrls)
            {
                if (c is Table ||
                    c is TableRow ||
                    c is TableCell)
                {
                    double v = GetDataFromCtls(sYZID, c.Controls);
                    if (v != 0) { return v; }
                }
                else if (c is gtNumTextBox)
                {
                    gtNumTextBox txt = (gtNumTextBox)c;
                    // string.Equals is an ordinal comparison, so case and surrounding spaces must
                    // match the trimmed factor ID exactly.
                    if (txt.Attributes["NAME"].Equals(sYZID))
                    { return txt.Value; }
                }
            }
            return 0;
        }

        // Opens the DBERP database itself instead of taking one from the caller. Boxes whose
        // factor has no stored row keep their current value.
        public static void FillDataToCtls(string sJGBID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, ControlCollection Upctrls, gtTextBox tWHR, HiddenField tWHRID, gtDateTime tWHSJ)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Add("select XLXSJGBYZZ1_YZID, XLXSJGBYZZ1_YZZ, XLXSJGBYZZ1_WHR, XLXSJGBYZZ1_WHRID, XLXSJGBYZZ1_WHSJ from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_XLXHID=:XLXSJGBYZZ1_XLXHID and XLXSJGBYZZ1_XLGGID=:XLXSJGBYZZ1_XLGGID and XLXSJGBYZZ1_XLBZID=:XLXSJGBYZZ1_XLBZID and XLXSJGBYZZ1_DYDJID=:XLXSJGBYZZ1_DYDJID order by XLXSJGBYZZ1_YZID");
            tsql.ParamByName("XLXSJGBYZZ1_JGBID").Value = sJGBID;
            tsql.ParamByName("XLXSJGBYZZ1_XLXHID").Value = sXLXHID;
            tsql.ParamByName("XLXSJGBYZZ1_XLGGID").Value = sXLGGID;
            tsql.ParamByName("XLXSJGBYZZ1_XLBZID").Value = sXLBZID;
            // The same space substitution used on save, so a key saved with an empty voltage level
            // is found again.
            tsql.ParamByName("XLXSJGBYZZ1_DYDJID").Value = sDYDJID.Equals("") ? " " : sDYDJID;
            DataSet ds = db.OpenDataSet(tsql);
            // When no rows exist, nothing changes on the page, including the maintainer fields.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string sYZID = ds.Tables[0].Rows[i]["XLXSJGBYZZ1_YZID"].ToString().Trim();
                    // The stored value goes through its text form and CMISproConvert.StrToFloat
                    // before it reaches the box.
                    double YZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSJGBYZZ1_YZZ"].ToString().Trim());
                    SetValueToCtls(sYZID, YZZ, Upctrls);
                    // The maintainer fields are overwritten on every row. What remains is the last
                    // row by YZID order. These are normally the same within one save, because
                    // SaveTZYZ writes them together.
                    tWHR.Text = ds.Tables[0].Rows[i]["XLXSJGBYZZ1_WHR"].ToString().Trim();
                    tWHRID.Value = ds.Tables[0].Rows[i]["XLXSJGBYZZ1_WHRID"].ToString().Trim();
                    tWHSJ.Text = ds.Tables[0].Rows[i]["XLXSJGBYZZ1_WHSJ"].ToString().Trim();
                }
            }
        }

        // Unlike GetDataFromCtls, this does not stop at the first match. Every number box with
        // that NAME, in any nested table, receives the value.
        private static void SetValueToCtls(string sYZID, double dValue, ControlCollection Upctrls)
        {
            foreach (Control c in Upctrls)
            {
                if (c is Table ||
                    c is TableRow ||
                    c is TableCell)
                { SetValueToCtls(sYZID, dValue, c.Controls); }
                else if (c is gtNumTextBox)
                {
                    gtNumTextBox txt = (gtNumTextBox)c;
                    if (txt.Attributes["NAME"].Equals(sYZID)) { txt.Value = dValue; }
                }
            }
        }
    }


}

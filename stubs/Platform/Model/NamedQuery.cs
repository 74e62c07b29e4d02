// Stand-in for the platform's named query (TBaseNamedQuery): the conditions a query form
// collects and a list page reads, one field per condition, handed from page to page as
// "NAME=value^text" items, and saved as named schemes in the NAMEDQUERY table.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MODEL.Page
{
    /// <summary>One condition of a named query.</summary>
    public class TNamedQueryField
    {
        public string FieldName = "";
        public string Title = "";
        /// <summary>Whether the condition is kept in a saved scheme.</summary>
        public bool Saveable = true;
        public string Value = "";
        /// <summary>The text shown for the value (a list's item text).</summary>
        public string DisplayText = "";

        public bool IsEmpty { get { return Value == null || Value.Trim().Length == 0; } }
    }

    /// <summary>Base of the query entities: named fields with values.</summary>
    public class TBaseNamedQuery
    {
        private readonly List<TNamedQueryField> _fields = new List<TNamedQueryField>();

        public List<TNamedQueryField> Fields { get { return _fields; } }

        public TNamedQueryField AddFieldDefs(string fieldName, string title)
        {
            return AddFieldDefs(fieldName, title, true);
        }

        public TNamedQueryField AddFieldDefs(string fieldName, string title, bool saveable)
        {
            TNamedQueryField f = FindField(fieldName);
            if (f == null)
            {
                f = new TNamedQueryField { FieldName = fieldName, Title = title, Saveable = saveable };
                _fields.Add(f);
            }
            return f;
        }

        public TNamedQueryField FindField(string fieldName)
        {
            return _fields.FirstOrDefault(x => string.Equals(x.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The named field; an unknown name is added, so reading it gives "".</summary>
        public TNamedQueryField FieldByName(string fieldName)
        {
            return FindField(fieldName) ?? AddFieldDefs(fieldName, fieldName);
        }

        public void ClearValues()
        {
            foreach (TNamedQueryField f in _fields) { f.Value = ""; f.DisplayText = ""; }
        }

        /// <summary>The non-empty conditions as "NAME=value^text" items joined by "|" (a '|', '^' or
        /// '%' of a value or text written as %7C, %5E, %25: values such as "id|version" keep their parts).</summary>
        public string SerializeCondition()
        {
            return string.Join("|", _fields.Where(f => !f.IsEmpty)
                .Select(f => f.FieldName + "=" + Escape(f.Value) + "^" + Escape(f.DisplayText ?? "")).ToArray());
        }

        private static string Escape(string s) { return s.Replace("%", "%25").Replace("|", "%7C").Replace("^", "%5E"); }
        private static string Unescape(string s) { return s.Replace("%7C", "|").Replace("%5E", "^").Replace("%25", "%"); }

        /// <summary>Sets the fields from text SerializeCondition made; fields not named are cleared.</summary>
        public void UnSerializeCondition(string condition)
        {
            ClearValues();
            if (string.IsNullOrEmpty(condition)) return;
            foreach (string item in condition.Split('|'))
            {
                int eq = item.IndexOf('=');
                if (eq <= 0) continue;
                string name = item.Substring(0, eq).Trim();
                string rest = item.Substring(eq + 1);
                int caret = rest.IndexOf('^');
                TNamedQueryField f = FieldByName(name);
                f.Value = Unescape(caret >= 0 ? rest.Substring(0, caret) : rest);
                f.DisplayText = caret >= 0 ? Unescape(rest.Substring(caret + 1)) : "";
            }
        }

        /// <summary>Loads the conditions of the saved scheme sNQNAME (NAMEDQUERY row of this module and class).</summary>
        public bool SetValueFromScheme(string userId, int mdid, string nqName, string className)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select NQCONDITION from NAMEDQUERY where NQMDID = :pMDID and NQCLASSNAME = :pClassName and NQNAME = :pNQNAME");
            sql.Add(" and (NQUSRID = :pUSERID or NQPUBLIC = 'Y')");
            sql.ParamByName("pMDID").Value = mdid;
            sql.ParamByName("pClassName").Value = className;
            sql.ParamByName("pNQNAME").Value = nqName;
            sql.ParamByName("pUSERID").Value = userId;
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count == 0) return false;
            UnSerializeCondition(ds.Tables[0].Rows[0]["NQCONDITION"].ToString());
            return true;
        }
    }
}

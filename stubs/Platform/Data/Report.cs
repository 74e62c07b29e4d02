// Stand-in for the platform's report engine (TReportComClass): fills a report layout with the
// values the program gives it. In the layout text, {NAME} is a variable and {NAME(params)} a
// function; variables come from AllVariableValue, then from the OnReportUnknownVariable handler,
// functions from OnReportUnknownFunction. A name nobody knows is left empty. Values put into an
// XML layout are escaped. The registered data sets are kept for the handlers' use.
using System.Collections.Generic;
using System.Data;
using System.Security;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MISPRO
{
    public class TReportComClass
    {
        public delegate void TOnReportUnknownFunction(string Name, string Params, ref string ValueType, ref string Value, TDatabase db);
        public delegate void TOnReportUnknownVariable(string Name, ref string ValueType, ref string Value, TDatabase db);

        /// <summary>A variable: name, value and type ("S" text, "N" number).</summary>
        public class StrMap
        {
            public StrMap(string name, string value, string valueType) { Name = name; Value = value; ValueType = valueType; }
            public string Name { get; set; }
            public string Value { get; set; }
            public string ValueType { get; set; }
        }

        private static readonly Regex Field = new Regex(@"\{\s*([^{}()\s]+)\s*(?:\(([^{}]*)\))?\s*\}", RegexOptions.Compiled);

        private readonly TDatabase db;
        private readonly List<KeyValuePair<string, DataSet>> added = new List<KeyValuePair<string, DataSet>>();

        public TReportComClass(CMISproSession session, TDatabase database)
        {
            Session = session;
            db = database;
        }

        public CMISproSession Session { get; }
        public Dictionary<string, StrMap> AllVariableValue { get; } = new Dictionary<string, StrMap>(System.StringComparer.OrdinalIgnoreCase);
        /// <summary>The data sets of the report by name, once ReportRecordSetAdd has taken them.</summary>
        public Dictionary<string, DataSet> RecordSets { get; } = new Dictionary<string, DataSet>(System.StringComparer.OrdinalIgnoreCase);

        public event TOnReportUnknownFunction OnReportUnknownFunction;
        public event TOnReportUnknownVariable OnReportUnknownVariable;

        public void AddUserReportDataSet(string name, DataSet ds) => added.Add(new KeyValuePair<string, DataSet>(name, ds));

        /// <summary>Takes the data sets added since the last call into the report.</summary>
        public void ReportRecordSetAdd()
        {
            foreach (var a in added) RecordSets[a.Key] = a.Value;
            added.Clear();
        }

        /// <summary>The layout with every field replaced by its value.</summary>
        public string GetReportResult(string layout)
        {
            if (string.IsNullOrEmpty(layout)) return "";
            bool xml = layout.TrimStart().StartsWith("<");
            return Field.Replace(layout, m =>
            {
                string value = m.Groups[2].Success ? Function(m.Groups[1].Value, m.Groups[2].Value) : Variable(m.Groups[1].Value);
                return xml ? SecurityElement.Escape(value) : value;
            });
        }

        private string Variable(string name)
        {
            if (AllVariableValue.TryGetValue(name, out StrMap v)) return v.Value ?? "";
            string type = "S", value = "";
            OnReportUnknownVariable?.Invoke(name, ref type, ref value, db);
            return value ?? "";
        }

        private string Function(string name, string parameters)
        {
            string type = "S", value = "";
            OnReportUnknownFunction?.Invoke(name, parameters, ref type, ref value, db);
            return value ?? "";
        }
    }
}

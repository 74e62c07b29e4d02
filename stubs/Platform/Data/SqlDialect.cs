// Stand-in for the platform's SQL dialect handling: rewrites the little T-SQL that no
// PostgreSQL function can take (select top N, convert(type, x[, style]), [name], with(nolock),
// the bare date-part keyword of dateadd/datediff/datepart, the type of isnull(:param, number),
// the target alias in merge's update set list, update T set ... from T join X on C)
// before a statement is sent.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace BraraRia.N_MISPRO.Data
{
    public static class SqlDialect
    {
        private const char LitOpen = '\u0001', LitClose = '\u0002';
        private static readonly Regex Literal = new Regex(@"'(?:[^']|'')*'", RegexOptions.Compiled);
        private static readonly Regex Masked = new Regex("\u0001(\\d+)\u0002", RegexOptions.Compiled);
        private static readonly Regex Parameter = new Regex(@"(?<![:\w]):([A-Za-z_][A-Za-z0-9_]*)", RegexOptions.Compiled);
        private static readonly Regex Top = new Regex(@"\bselect(\s+distinct)?\s+top\s*(?:\(\s*(\d+)\s*\)|(\d+))\s+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex ConvertCall = new Regex(@"\bconvert\s*\(", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>Plain textual rewrites, applied outside string literals.</summary>
        private static readonly (Regex Pattern, MatchEvaluator Replace)[] Rules =
        {
            (new Regex(@"\bwith\s*\(\s*nolock\s*\)", RegexOptions.IgnoreCase), m => ""),
            (new Regex(@"\[([^\[\]]+)\]"), m => Regex.IsMatch(m.Groups[1].Value, @"^\w+$") ? m.Groups[1].Value : "\"" + m.Groups[1].Value + "\""),
            (new Regex(@"\b(dateadd|datediff|datepart|datename)\s*\(\s*([A-Za-z]+)\s*,", RegexOptions.IgnoreCase), m => m.Groups[1].Value + "('" + m.Groups[2].Value.ToLowerInvariant() + "',"),
            // isnull(:p, 0): a parameter goes as untyped text, which would make the result text; a
            // numeric default makes it a number, as SQL Server takes it.
            (new Regex(@"\bisnull\s*\(\s*(:[A-Za-z_][A-Za-z0-9_]*)\s*,\s*(-?[0-9]+(?:\.[0-9]+)?)\s*\)", RegexOptions.IgnoreCase), m => "isnull(cast(" + m.Groups[1].Value + " as numeric)," + m.Groups[2].Value + ")"),
        };

        /// <summary>Date styles of convert(string-type, date, style), as to_char formats.</summary>
        private static readonly Dictionary<int, string> DateStyles = new Dictionary<int, string>
        {
            [8] = "HH24:MI:SS", [108] = "HH24:MI:SS",
            [20] = "YYYY-MM-DD HH24:MI:SS", [120] = "YYYY-MM-DD HH24:MI:SS",
            [21] = "YYYY-MM-DD HH24:MI:SS.MS", [121] = "YYYY-MM-DD HH24:MI:SS.MS",
            [23] = "YYYY-MM-DD", [101] = "MM/DD/YYYY", [102] = "YYYY.MM.DD", [103] = "DD/MM/YYYY",
            [110] = "MM-DD-YYYY", [111] = "YYYY/MM/DD", [112] = "YYYYMMDD", [126] = "YYYY-MM-DD\"T\"HH24:MI:SS.MS",
        };

        /// <summary>T-SQL type names of convert(...) and their PostgreSQL names.</summary>
        private static readonly (Regex Pattern, string Replace)[] Types =
        {
            (new Regex(@"^(small)?datetime2?$", RegexOptions.IgnoreCase), "timestamp"),
            (new Regex(@"^n?(var)?char$", RegexOptions.IgnoreCase), "varchar"),
            (new Regex(@"^n?varchar\s*\(\s*max\s*\)$", RegexOptions.IgnoreCase), "text"),
            (new Regex(@"^nvarchar\s*\(", RegexOptions.IgnoreCase), "varchar("),
            (new Regex(@"^nchar\s*\(", RegexOptions.IgnoreCase), "char("),
            (new Regex(@"^float$", RegexOptions.IgnoreCase), "float8"),
            (new Regex(@"^tinyint$", RegexOptions.IgnoreCase), "smallint"),
            (new Regex(@"^bit$", RegexOptions.IgnoreCase), "int"),
            (new Regex(@"^money$", RegexOptions.IgnoreCase), "numeric(19,4)"),
        };

        public static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            List<string> literals = new List<string>();
            string text = Mask(sql, literals);
            foreach (var rule in Rules) text = rule.Pattern.Replace(text, rule.Replace);
            text = RewriteTop(text);
            text = RewriteConvert(text);
            text = RewriteMergeSet(text);
            text = RewriteUpdateFrom(text);
            return Masked.Replace(text, m => literals[int.Parse(m.Groups[1].Value)]);
        }

        private static readonly Regex InsertSelect = new Regex(@"\binsert\s+into\s+([A-Za-z_][A-Za-z0-9_]*)\s*\(([^()]*)\)\s*(?:select\s+(distinct\s+)?|(values)\s*\()", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex IsnullOfParameter = new Regex(@"^\s*isnull\s*\(\s*(:[A-Za-z_][A-Za-z0-9_]*)\s*,", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex ListEnd = new Regex(@"^\s*(from|where|union|order|group)\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// insert into T (c1, ...) select e1, ...: a select-list item that holds a parameter is cast
        /// to its target column's type (columnTypes gives a table's column types by lower-case
        /// name, or null), since the server would otherwise take the parameter there as text; so is
        /// an item going to a number or date column, which SQL Server converts from text on insert
        /// (a text literal of a union's select lists reaches the server as text).
        /// In a values list only isnull(:p, default) for a number or date column is typed, through
        /// its parameter: isnull of a text parameter and ' ' gives text, which such a column does not take.
        /// </summary>
        public static string TypeInsertSelectParameters(string sql, Func<string, IDictionary<string, string>> columnTypes)
        {
            if (string.IsNullOrEmpty(sql) || sql.IndexOf(':') < 0) return sql;
            List<string> literals = new List<string>();
            string text = Mask(sql, literals);
            int from = 0;
            Match m;
            while ((m = InsertSelect.Match(text, from)).Success)
            {
                from = m.Index + m.Length;
                IDictionary<string, string> types = columnTypes(m.Groups[1].Value.ToLowerInvariant());
                if (types == null) continue;
                string[] columns = m.Groups[2].Value.Split(',');
                if (m.Groups[4].Success) { from = TypeSelectList(ref text, from, columns, types, true); continue; }
                // The first select list, then those after each "union [all] select" of the same level.
                while (true)
                {
                    from = TypeSelectList(ref text, from, columns, types);
                    Match u = UnionSelect.Match(text, from);
                    if (!u.Success || u.Index != from) break;
                    from = u.Index + u.Length;
                }
            }
            return Masked.Replace(text, mm => literals[int.Parse(mm.Groups[1].Value)]);
        }

        private static readonly Regex ConvertedType = new Regex(@"^(numeric|integer|smallint|bigint|real|double precision|timestamp|date)\b", RegexOptions.Compiled);
        private static readonly Regex UnionSelect = new Regex(@"\G\s*union\s+(all\s+)?select\s+(distinct\s+)?", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>Casts the parameter items of the select list at from; returns the index after that select (its from/where clauses).</summary>
        private static int TypeSelectList(ref string text, int from, string[] columns, IDictionary<string, string> types, bool values = false)
        {
            List<string> items = SelectList(text, from, out int end);
            if (items.Count != columns.Length) return SelectEnd(text, end);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < items.Count; i++)
            {
                string item = items[i];
                if (values)
                {
                    Match isnull = IsnullOfParameter.Match(item);
                    if (isnull.Success && types.TryGetValue(columns[i].Trim().ToLowerInvariant(), out string t) && !t.StartsWith("character") && t != "text")
                        item = item.Substring(0, isnull.Groups[1].Index) + "cast(" + isnull.Groups[1].Value + " as " + t + ")" + item.Substring(isnull.Groups[1].Index + isnull.Groups[1].Length);
                }
                else if (types.TryGetValue(columns[i].Trim().ToLowerInvariant(), out string type) && (Parameter.IsMatch(item) || ConvertedType.IsMatch(type)))
                {
                    Match alias = Regex.Match(item, @"^(.*?)((?:\s+|(?<=\)))as\s+[A-Za-z_][A-Za-z0-9_]*\s*)?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    item = " cast(" + alias.Groups[1].Value.Trim() + " as " + type + ")" + alias.Groups[2].Value;
                }
                sb.Append(i == 0 ? "" : ",").Append(item);
            }
            text = text.Substring(0, from) + sb + " " + text.Substring(end);
            return SelectEnd(text, from + sb.Length + 1);
        }

        /// <summary>Index of the next depth-0 "union" after from (or of the end of the statement).</summary>
        private static int SelectEnd(string text, int from)
        {
            int depth = 0;
            for (int i = from; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '(') depth++;
                else if (c == ')') { if (depth-- == 0) return i; }
                else if (c == ';' && depth == 0) return i;
                else if (depth == 0 && (c == 'u' || c == 'U') && (i == 0 || !char.IsLetterOrDigit(text[i - 1]) && text[i - 1] != '_')
                    && Regex.IsMatch(text.Substring(i, Math.Min(6, text.Length - i)), @"^union\b", RegexOptions.IgnoreCase))
                {
                    int j = i;
                    while (j > from && char.IsWhiteSpace(text[j - 1])) j--;
                    return j;
                }
            }
            return text.Length;
        }

        /// <summary>Items of a select list starting at from, up to its from/where (index in end).</summary>
        private static List<string> SelectList(string text, int from, out int end)
        {
            List<string> items = new List<string>();
            int depth = 0, start = from;
            for (int i = from; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '(') depth++;
                else if (c == ')') { if (depth-- == 0) { end = i; items.Add(text.Substring(start, i - start)); return items; } }
                else if (c == ',' && depth == 0) { items.Add(text.Substring(start, i - start)); start = i + 1; }
                else if (depth == 0 && (i == 0 || !char.IsLetterOrDigit(text[i - 1]) && text[i - 1] != '_') && ListEnd.IsMatch(text.Substring(i, Math.Min(8, text.Length - i))))
                { end = i; items.Add(text.Substring(start, i - start)); return items; }
                else if (c == ';' && depth == 0) break;
            }
            end = text.Length;
            items.Add(text.Substring(start));
            return items;
        }

        /// <summary>The `:name` parameters a statement uses, each once, outside string literals.</summary>
        public static IEnumerable<string> ParameterNames(string sql)
        {
            HashSet<string> seen = new HashSet<string>(StringComparer.Ordinal);
            foreach (Match m in Parameter.Matches(Mask(sql ?? "", new List<string>())))
                if (seen.Add(m.Groups[1].Value)) yield return m.Groups[1].Value;
        }

        /// <summary>
        /// Gives each later use of a parameter its own placeholder (:p, :p__2, ...), so the server
        /// works out the type of every use from its own place, as SQL Server does. bindings lists
        /// each placeholder with the parameter whose value it takes.
        /// </summary>
        public static string SeparateParameterUses(string sql, out List<KeyValuePair<string, string>> bindings)
        {
            List<string> literals = new List<string>();
            Dictionary<string, int> uses = new Dictionary<string, int>(StringComparer.Ordinal);
            List<KeyValuePair<string, string>> found = new List<KeyValuePair<string, string>>();
            string text = Parameter.Replace(Mask(sql ?? "", literals), m =>
            {
                string name = m.Groups[1].Value;
                uses.TryGetValue(name, out int n);
                uses[name] = ++n;
                string placeholder = n == 1 ? name : name + "__" + n;
                found.Add(new KeyValuePair<string, string>(placeholder, name));
                return ":" + placeholder;
            });
            bindings = found;
            return Masked.Replace(text, m => literals[int.Parse(m.Groups[1].Value)]);
        }

        private static readonly Regex ParameterWithAlias = new Regex(@"(?<![:\w]):([A-Za-z_][A-Za-z0-9_]*)\s+as\s+[A-Za-z_]", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Placeholders written as a select-list column (":p as NAME"): there the server cannot
        /// take a type from the place, so the value's own type is sent.
        /// </summary>
        public static HashSet<string> ParametersNamedAsColumns(string sql)
        {
            HashSet<string> names = new HashSet<string>(StringComparer.Ordinal);
            foreach (Match m in ParameterWithAlias.Matches(Mask(sql ?? "", new List<string>()))) names.Add(m.Groups[1].Value);
            return names;
        }

        private static string Mask(string sql, List<string> literals)
        {
            return Literal.Replace(sql, m => { literals.Add(m.Value); return LitOpen + (literals.Count - 1).ToString() + LitClose; });
        }

        private static readonly Regex MergeTarget = new Regex(@"\bmerge\s+(?:into\s+)?([A-Za-z_][A-Za-z0-9_]*)(?:\s+(?:as\s+)?(?!using\b)([A-Za-z_][A-Za-z0-9_]*))?", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex MatchedUpdateSet = new Regex(@"\bwhen\s+matched\b[^;]*?\bthen\s+update\s+set\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// merge into T alias ... when matched then update set alias.C = ...: PostgreSQL takes the
        /// columns of that SET list without the target's alias (or table name), so it is dropped there.
        /// </summary>
        private static string RewriteMergeSet(string text)
        {
            Match target = MergeTarget.Match(text);
            if (!target.Success) return text;
            List<string> names = new List<string> { target.Groups[1].Value };
            if (target.Groups[2].Success) names.Add(target.Groups[2].Value);
            Regex qualified = new Regex(@"^(\s*)(?:" + string.Join("|", names) + @")\s*\.\s*(?=[A-Za-z_])", RegexOptions.IgnoreCase);
            Match set = MatchedUpdateSet.Match(text, target.Index + target.Length);
            while (set.Success)
            {
                int depth = 0, start = set.Index + set.Length, i = start;
                List<string> items = new List<string>();
                for (; i < text.Length; i++)
                {
                    char c = text[i];
                    if (c == '(') depth++;
                    else if (c == ')') { if (depth-- == 0) break; }
                    else if (c == ';' && depth == 0) break;
                    else if (c == ',' && depth == 0) { items.Add(text.Substring(start, i - start)); start = i + 1; }
                    else if (depth == 0 && (c == 'w' || c == 'W') && !char.IsLetterOrDigit(text[i - 1]) && text[i - 1] != '_'
                        && Regex.IsMatch(text.Substring(i, Math.Min(5, text.Length - i)), @"^when\b", RegexOptions.IgnoreCase)) break;
                }
                items.Add(text.Substring(start, i - start));
                string list = string.Join(",", items.ConvertAll(item => qualified.Replace(item, "$1")));
                int from = set.Index + set.Length;
                text = text.Substring(0, from) + list + text.Substring(i);
                set = MatchedUpdateSet.Match(text, from + list.Length);
            }
            return text;
        }

        private static readonly Regex UpdateFromTarget = new Regex(@"^\s*update\s+([A-Za-z_][A-Za-z0-9_]*)\s+set\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// update T set ... from T [inner|left] join X on C ... [where W]: PostgreSQL's from list may
        /// not name the target again, so it becomes from X ... where (C) and (W); a from T naming
        /// the target alone (from T where W) is dropped.
        /// </summary>
        private static string RewriteUpdateFrom(string text)
        {
            Match target = UpdateFromTarget.Match(text);
            if (!target.Success) return text;
            Match alone = new Regex(@"\bfrom\s+" + target.Groups[1].Value + @"\s*(?=\bwhere\b|$)", RegexOptions.IgnoreCase).Match(text, target.Length);
            if (alone.Success && Depth0(text, target.Length, @"from\b") == alone.Index) return text.Remove(alone.Index, alone.Length);
            Match from = new Regex(@"\bfrom\s+" + target.Groups[1].Value + @"\s+(?:(?:inner|left(?:\s+outer)?)\s+)?join\s+", RegexOptions.IgnoreCase).Match(text, target.Length);
            if (!from.Success || Depth0(text, target.Length, @"from\b") != from.Index) return text;
            int on = Depth0(text, from.Index + from.Length, @"on\b");
            if (on < 0) return text;
            int next = Depth0(text, on + 2, @"(left|right|inner|full|cross|join|where)\b");
            string cond = text.Substring(on + 2, (next < 0 ? text.Length : next) - on - 2).Trim();
            string rest = next < 0 ? "" : text.Substring(next);
            int where = Depth0(rest, 0, @"where\b");
            rest = where < 0 ? rest + " where (" + cond + ")" : rest.Substring(0, where) + "where (" + cond + ") and (" + rest.Substring(where + 5) + ")";
            return text.Substring(0, from.Index) + "from " + text.Substring(from.Index + from.Length, on - from.Index - from.Length) + rest;
        }

        /// <summary>Index of the first match of keyword outside parentheses from start on, or -1.</summary>
        private static int Depth0(string text, int start, string keyword)
        {
            Regex word = new Regex(@"\G" + keyword, RegexOptions.IgnoreCase);
            for (int i = start, depth = 0; i < text.Length; i++)
            {
                if (text[i] == '(') depth++;
                else if (text[i] == ')') depth--;
                else if (depth == 0 && (i == 0 || !(char.IsLetterOrDigit(text[i - 1]) || text[i - 1] == '_')) && word.IsMatch(text, i)) return i;
            }
            return -1;
        }

        /// <summary>select [distinct] top N ... -> select [distinct] ... limit N, at the end of that select's scope.</summary>
        private static string RewriteTop(string text)
        {
            Match m;
            while ((m = Top.Match(text)).Success)
            {
                string n = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
                string head = "select" + m.Groups[1].Value + " ";
                int start = m.Index + m.Length, end = text.Length, depth = 0;
                for (int i = start; i < text.Length; i++)
                {
                    char c = text[i];
                    if (c == '(') depth++;
                    else if (c == ')' && depth-- == 0) { end = i; break; }
                    else if (c == ';' && depth == 0) { end = i; break; }
                }
                text = text.Substring(0, m.Index) + head + text.Substring(start, end - start).TrimEnd()
                    + " limit " + n + " " + text.Substring(end);
            }
            return text;
        }

        /// <summary>convert(type, x[, style]) -> cast(x as type), or to_char for a date style; innermost first.</summary>
        private static string RewriteConvert(string text)
        {
            MatchCollection calls = ConvertCall.Matches(text);
            for (int k = calls.Count - 1; k >= 0; k--)
            {
                Match m = calls[k];
                List<string> args = SplitArgs(text, m.Index + m.Length, out int close);
                if (args == null || args.Count < 2) continue;
                string type = MapType(args[0].Trim());
                string expr = args[1].Trim();
                string replacement = "cast(" + expr + " as " + type + ")";
                if (args.Count > 2 && int.TryParse(args[2].Trim(), out int style) && DateStyles.TryGetValue(style, out string fmt)
                    && Regex.IsMatch(type, @"^(var)?char|^text", RegexOptions.IgnoreCase))
                    replacement = "cast(to_char(cast(" + expr + " as timestamp), '" + fmt + "') as " + type + ")";
                text = text.Substring(0, m.Index) + replacement + text.Substring(close + 1);
            }
            return text;
        }

        private static string MapType(string type)
        {
            foreach (var t in Types)
                if (t.Pattern.IsMatch(type)) return t.Pattern.Replace(type, t.Replace);
            return type;
        }

        /// <summary>Arguments from just after an opening parenthesis up to its match (index in close).</summary>
        private static List<string> SplitArgs(string text, int from, out int close)
        {
            List<string> args = new List<string>();
            StringBuilder cur = new StringBuilder();
            int depth = 0;
            for (int i = from; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '(') depth++;
                else if (c == ')')
                {
                    if (depth == 0) { args.Add(cur.ToString()); close = i; return args; }
                    depth--;
                }
                else if (c == ',' && depth == 0) { args.Add(cur.ToString()); cur.Clear(); continue; }
                cur.Append(c);
            }
            close = -1;
            return null;
        }
    }
}

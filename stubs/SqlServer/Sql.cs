// SQL Server stand-in: not SQL Server. This file turns the T-SQL that LINQ to SQL sends into
// statements that SQLite runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    static class Sql
    {
        const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        /// <summary>A statement in SQLite's dialect, with the types of its CONVERTed and counted columns.</summary>
        public class Statement
        {
            public string Text;
            public readonly Dictionary<string, SqlType> Types = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);

            public SqlType TypeOf(string column)
            {
                SqlType t;
                return Types.TryGetValue(column, out t) ? t : null;
            }
        }

        public static Match Command(string statement, string pattern)
        {
            return Regex.Match(statement.Trim(), "^" + pattern + "$", Options);
        }

        /// <summary>[MIDANIX] or MIDANIX as MIDANIX.</summary>
        public static string Name(string name) { return name.Trim('[', ']', '"'); }

        /// <summary>The text of a string literal, or of the parameter that stands for it.</summary>
        public static string Literal(string token, Dictionary<string, object> parameters)
        {
            if (token.StartsWith("@")) return Convert.ToString(parameters[token]);
            var m = Regex.Match(token, "^N?'(.*)'$", Options);
            return m.Success ? m.Groups[1].Value.Replace("''", "'") : token;
        }

        /// <summary>
        /// Splits a batch into statements: at semicolons, at blank lines, and where a line starts
        /// a new statement (LINQ to SQL sends the statements of a new schema one a line).
        /// </summary>
        public static List<string> Split(string text)
        {
            var result = new List<string>();
            var current = new StringBuilder();
            Action flush = () =>
            {
                if (current.ToString().Trim() != "") result.Add(current.ToString().Trim());
                current.Clear();
            };
            int depth = 0;
            char quote = '\0';
            foreach (string line in text.Replace("\r\n", "\n").Split('\n'))
            {
                if (depth == 0 && quote == '\0' && (line.Trim() == "" || StartsStatement(line.Trim(), current.ToString().Trim())))
                    flush();
                foreach (char c in line)
                {
                    if (quote != '\0') { if (c == quote) quote = '\0'; }
                    else if (c == '\'') quote = '\'';
                    else if (c == '[') quote = ']';
                    else if (c == '(') depth++;
                    else if (c == ')') depth--;
                    else if (c == ';' && depth == 0) { flush(); continue; }
                    current.Append(c);
                }
                current.Append('\n');
            }
            flush();
            return result;
        }

        static bool StartsStatement(string line, string current)
        {
            if (current == "") return false;
            string word = Regex.Match(line, @"^\w+").Value.ToUpperInvariant();
            string first = Regex.Match(current, @"^\w+").Value.ToUpperInvariant();
            switch (word)
            {
                case "CREATE": case "ALTER": case "INSERT": case "UPDATE": case "DELETE": case "USE": case "DROP":
                case "BACKUP": case "RESTORE": case "EXEC": case "EXECUTE": case "KILL": case "DECLARE":
                    return true;
                case "SET": return first != "UPDATE";
                case "SELECT": return first != "SELECT" && !Regex.IsMatch(current, @"\b(UNION(\s+ALL)?|EXCEPT|INTERSECT)$", Options);
                default: return false;
            }
        }

        public static Statement Rewrite(string text)
        {
            var s = new Statement();
            text = Regex.Replace(text, @"(?<![\w\]])(\[dbo\]|dbo)\.", "", Options);
            text = Regex.Replace(text, @"(?<![\w'])N'", "'");
            text = Regex.Replace(text, @"SCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY", "last_insert_rowid()", Options);
            if (Regex.IsMatch(text, @"^\s*CREATE\s+TABLE", Options))
            {
                string before = text;
                text = Regex.Replace(text, @"\b(BigInt|Int)\s+NOT\s+NULL\s+IDENTITY(\s*\(\s*\d+\s*,\s*\d+\s*\))?", "INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL", Options);
                if (text != before)
                    text = Regex.Replace(text, @",\s*CONSTRAINT\s+\S+\s+PRIMARY\s+KEY\s*\([^)]*\)", "", Options);
                text = Regex.Replace(text, @"\(\s*MAX\s*\)", "(-1)", Options);
            }
            foreach (Match m in Regex.Matches(text, @"\bCOUNT(?<big>_BIG)?\s*\(\s*\*\s*\)\s+AS\s+\[?(?<alias>\w+)\]?", Options))
                s.Types[m.Groups["alias"].Value] = new SqlType { Name = m.Groups["big"].Success ? "bigint" : "int" };
            text = RewriteConverts(text, s);
            s.Text = RewriteTops(text);
            return s;
        }

        /// <summary>CONVERT(type, x) becomes CAST(x AS type), dates kept as text.</summary>
        static string RewriteConverts(string text, Statement s)
        {
            for (Match m; (m = Regex.Matches(text, @"\bCONVERT\s*\(", Options).Cast<Match>().LastOrDefault()) != null;)
            {
                int open = m.Index + m.Length, comma = TopLevel(text, open, ','), close = TopLevel(text, open, ')');
                string type = text.Substring(open, comma - open).Trim();
                string value = text.Substring(comma + 1, close - comma - 1).Trim();
                var alias = Regex.Match(text.Substring(close + 1), @"^\s+AS\s+\[?(\w+)\]?", Options);
                if (alias.Success) s.Types[alias.Groups[1].Value] = SqlType.Parse(type);
                string sqliteType = Regex.IsMatch(type, "date|time", Options) ? "TEXT" : type;
                text = text.Substring(0, m.Index) + "CAST(" + value + " AS " + sqliteType + ")" + text.Substring(close + 1);
            }
            return text;
        }

        /// <summary>TOP (n) becomes LIMIT n at the end of the query it stands in.</summary>
        static string RewriteTops(string text)
        {
            for (Match m; (m = Regex.Match(text, @"\bTOP\s*(\(\s*(?<n>[^)]+?)\s*\)|(?<n>\d+))", Options)).Success;)
            {
                int end = TopLevel(text, m.Index + m.Length, ')');
                text = text.Substring(0, end) + " LIMIT " + m.Groups["n"].Value + text.Substring(end);
                text = text.Remove(m.Index, m.Length);
            }
            return text;
        }

        /// <summary>Where from start on the character c stands outside any parentheses, quotes and
        /// brackets, or where the enclosing parentheses close, or the end.</summary>
        static int TopLevel(string text, int start, char c)
        {
            int depth = 0;
            char quote = '\0';
            for (int i = start; i < text.Length; i++)
            {
                char ch = text[i];
                if (quote != '\0') { if (ch == quote) quote = '\0'; continue; }
                if (ch == '\'') quote = '\'';
                else if (ch == '[') quote = ']';
                else if (depth == 0 && (ch == c || ch == ')')) return i;
                else if (ch == '(') depth++;
                else if (ch == ')') depth--;
            }
            return text.Length;
        }

        /// <summary>A parameter's value as SQLite keeps it: dates as sortable text, numbers as
        /// 64-bit integers or doubles.</summary>
        public static object ToSqlite(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (value is decimal || value is float) return Convert.ToDouble(value);
            if (value is bool) return (bool)value ? 1L : 0L;
            if (value is byte || value is short || value is int) return Convert.ToInt64(value);
            if (value is char) return value.ToString();
            return value;
        }
    }
}
